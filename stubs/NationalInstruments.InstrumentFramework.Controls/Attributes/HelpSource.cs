// Stand-in for the host framework's help source of an attribute.
namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Holds the help topic given to it.
    /// </summary>
    public class HelpSource : IHelpSource
    {
        /// <summary>
        /// Creates a help source without a topic.
        /// </summary>
        public HelpSource()
            : this(string.Empty)
        {
        }

        /// <summary>
        /// Creates a help source for the given topic.
        /// </summary>
        public HelpSource(string topic)
        {
            this.Topic = topic;
        }

        /// <inheritdoc/>
        public string Topic { get; }
    }
}
