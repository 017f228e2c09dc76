// Stand-in for the host framework's enum attribute interface.
using System;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// An attribute that holds one of a set of supported values, each with display information.
    /// </summary>
    /// <typeparam name="T">The type of the values.</typeparam>
    public interface IEnumAttribute<T> : IAttribute
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        T CurrentValue { get; set; }

        /// <summary>
        /// Gets the display text of the value.
        /// </summary>
        string CurrentValueAsString { get; }

        /// <summary>
        /// Gets the supported values and their display information.
        /// </summary>
        IReadOnlyDictionary<T, IEnumValueInformation> SupportedEnumValueInformationPairs { get; }

        /// <summary>
        /// Gets the state notification; null when there is none.
        /// </summary>
        AttributeStateNotification State { get; }

        /// <summary>
        /// Sets the value, or a supported one when the value is not supported.
        /// </summary>
        void CoerceAndUpdateValue(T value);

        /// <summary>
        /// Replaces the supported values and sets the value.
        /// </summary>
        void UpdateSupportedEnumValuePairsAndValue(IDictionary<T, string> enumValuePairs, T value);

        /// <summary>
        /// Creates the update that sets the current value again.
        /// </summary>
        IUpdateAction CreateRestoreValueUpdateAction(Action completion);

        /// <summary>
        /// Creates an enum view-model attribute.
        /// </summary>
        IEnumViewModelAttribute CreateEnumViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent = null, string name = null, EnumControlType controlType = EnumControlType.ComboBox, ViewModelAttributeOptions options = ViewModelAttributeOptions.None);

        /// <summary>
        /// Creates a read-only enum view-model attribute.
        /// </summary>
        IEnumViewModelAttribute CreateReadOnlyEnumViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IGroupViewModelAttribute parent, string name);

        /// <summary>
        /// Reads the value from the driver.
        /// </summary>
        void Query(IDriverOperations driverOperations);

        /// <summary>
        /// Returns a copy of the attribute.
        /// </summary>
        IEnumAttribute<T> Duplicate();
    }
}
