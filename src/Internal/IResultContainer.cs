using System;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// One cell of the results layout: the result identifier, its validity, and the selected
    /// indices.
    /// </summary>
    internal interface IResultContainer : IAttributeSource
    {
        /// <summary>
        /// Gets the String corresponding to the result identifier 
        /// </summary>
        public IStringAttribute ResultIdentifier { get; }

        /// <summary>
        /// Gets a value indicating whether a result is valid
        /// </summary>
        public bool IsValid { get; }

        /// <summary>
        /// Returns the array of selected indices to be used in the waveform/point waveform views
        /// </summary>
        public IArrayAttribute<int> SelectedIndicesArrayAttribute { get; }

        /// <summary>
        /// Returns the result associated with this result container
        /// </summary>
        public IResult GetResult();

        /// <summary>
        /// Returns the measurement associated with this result container
        /// </summary>
        public IMeasurement GetMeasurement();
    }
}
