using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Data capture item associated results of a given measurement.
    /// </summary>
    /// <threadsafety static="private">Meets requirements of best practice and shows no violations of the Rule of Three.</threadsafety>
    internal sealed class ResultsDataCaptureItem : IDataCaptureItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultsDataCaptureItem"/> class.
        /// </summary>
        /// <param name="scalarResults">The scalar results.</param>
        /// <param name="arrayResults">The array results.</param>
        /// <param name="repeatedResults">The count vs time list results.</param>
        public ResultsDataCaptureItem(IEnumerable<TabularDataItem> scalarResults, IEnumerable<TabularDataItem> arrayResults, IEnumerable<TabularDataItem> repeatedResults)
        {
            // The three sequences are kept as given and are not copied; the strategies and
            // visitors read them when the save happens.
            ScalarResults = scalarResults;
            ArrayResults = arrayResults;
            RepeatedResults = repeatedResults;
        }

        /// <summary>
        /// Gets the scalar results.
        /// </summary>
        /// <value>The scalar results.</value>
        public IEnumerable<TabularDataItem> ScalarResults { get; private set; }
        /// <summary>
        /// Gets the array results.
        /// </summary>
        /// <value>The array results.</value>
        public IEnumerable<TabularDataItem> ArrayResults { get; private set; }
        /// <summary>
        /// Gets the count vs time list results.
        /// </summary>
        /// <value>The count versus time list results.</value>
        public IEnumerable<TabularDataItem> RepeatedResults { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible.
        /// </summary>
        /// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
        public bool IsVisible { get; set; }
    }
}
