using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Result view item.
    /// </summary>
    public interface IResult
    {
        /// <summary>
        /// Result identifier.
        /// </summary>
        string Identifier { get; }

        /// <summary>
        /// Determines whether this result is available or not.
        /// </summary>
        bool Available { get; }

        /// <summary>
        /// Label for the result view item.
        /// </summary>
        string Label { get; }

        /// <summary>
        /// Creates the view model for the results view.
        /// </summary>
        /// <param name="instrumentViewModel">Instrument view model.</param>
        /// <param name="measurement">Measurement.</param>
        /// <param name="selectedIndicesArrayAttribute">The attribute containing users' selected indices.</param>
        /// <returns></returns>
        IResultViewModel CreateResultViewModel(IInstrumentViewModel instrumentViewModel, IMeasurement measurement, IArrayAttribute<int> selectedIndicesArrayAttribute);

        /// <summary>
        /// Creates the user selctable index attributes.
        /// </summary>
        IEnumerable<IEnumAttribute<int>> CreateIndexAttributes();

        /// <summary>
        /// Updates the user selctable index attributes.
        /// </summary>
        /// <param name="selectedIndices">The new index values.</param>
        IEnumerable<IEnumAttribute<int>> UpdateIndexAttributes(IEnumerable<int> selectedIndices);

        /// <summary>
        /// Clears out fields and attributes.
        /// </summary>
        void Clear();
    }
}
