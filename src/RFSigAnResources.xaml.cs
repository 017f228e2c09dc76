/*
 * A resource dictionary whose content is loaded by InitializeComponent in its constructor, with
 * GetReference lazily creating one shared instance that later calls reuse.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Markup;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    public partial class RFSigAnResources : ResourceDictionary
    {
        /// <summary>
        /// Null until the first GetReference call, then holds the instance every later call
        /// returns.
        /// </summary>
        private static RFSigAnResources _reference;

        /// <summary>
        /// Used to initialize the resource dictionary
        /// </summary>
        public RFSigAnResources()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Static accessor 
        /// </summary>
        public static RFSigAnResources GetReference()
        {
            if (_reference == null)
            {
                _reference = new RFSigAnResources();
            }

            return _reference;
        }
    }
}
