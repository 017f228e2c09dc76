// Stand-in for the host framework's strategy that adapts an enum attribute for display.
using System;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Gives an enum view-model attribute its texts and the updates it makes.
    /// </summary>
    public interface IEnumViewModelAttributeStrategy
    {
        /// <summary>
        /// Gets the display text of the value.
        /// </summary>
        string CurrentValueAsString { get; }

        /// <summary>
        /// Gets the state notification of the attribute.
        /// </summary>
        AttributeStateNotification State { get; }

        /// <summary>
        /// Gets the display information of the supported values.
        /// </summary>
        IEnumerable<IEnumValueInformation> SupportedValuesAndInformation { get; }

        /// <summary>
        /// Creates the update that sets a value.
        /// </summary>
        IUpdateAction CreateUpdateAction(object value, Action completion);

        /// <summary>
        /// Creates the update that sets the current value again.
        /// </summary>
        IUpdateAction CreateRestoreValueUpdateAction(Action completion);
    }
}
