// Stand-in for the host framework's view-model attribute interface.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Shows one or more model attributes in a view: their value, access and state.
    /// </summary>
    public interface IViewModelAttribute : IViewModelAttributeActionListProvider, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the display name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the access of the model attribute.
        /// </summary>
        AttributeAccess Access { get; }

        /// <summary>
        /// Gets whether the model attribute is available.
        /// </summary>
        bool Available { get; }

        /// <summary>
        /// Gets or sets the name of the column the attribute is grouped under in a table.
        /// </summary>
        string ColumnGroupingName { get; set; }

        /// <summary>
        /// Gets the relative width of the attribute's table column.
        /// </summary>
        double ColumnWeight { get; }

        /// <summary>
        /// Gets whether a table cell shows changes while they are being made.
        /// </summary>
        bool LiveUpdate { get; }

        /// <summary>
        /// Gets whether the attribute is shown in tables.
        /// </summary>
        bool ShowInTable { get; }

        /// <summary>
        /// Gets whether a table cell can edit the value.
        /// </summary>
        bool IsCellInlineEditable { get; }

        /// <summary>
        /// Gets the type of the value.
        /// </summary>
        Type ValueType { get; }

        /// <summary>
        /// Gets or sets the value; setting it updates the model attribute.
        /// </summary>
        object CurrentValueAsObject { get; set; }

        /// <summary>
        /// Gets the value as text.
        /// </summary>
        string DisplayString { get; }

        /// <summary>
        /// Returns whether the attribute is shown.
        /// </summary>
        bool IsViewable();

        /// <summary>
        /// Returns the model attributes shown.
        /// </summary>
        IEnumerable<IAttribute> GetModelAttributes();

        /// <summary>
        /// Returns the control that shows the attribute in a settings panel.
        /// </summary>
        FrameworkElement GetViewModelControlForSettingsPanel();
    }
}
