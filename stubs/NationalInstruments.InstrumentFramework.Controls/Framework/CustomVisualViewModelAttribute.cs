// Stand-in for the host framework's view model attribute that carries a custom visual in a settings list.
namespace NationalInstruments.InstrumentFramework
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// A settings list entry that shows a custom visual instead of an attribute.
    /// </summary>
    public sealed class CustomVisualViewModelAttribute : IViewModelAttribute
    {
        private FrameworkElement _customVisual;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public CustomVisualViewModelAttribute(FrameworkElement customVisual, GridLength rowHeight)
        {
            this._customVisual = customVisual;
        }

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <inheritdoc />
        public string Name => string.Empty;

        /// <inheritdoc />
        public AttributeAccess Access => AttributeAccess.ReadOnly;

        /// <inheritdoc />
        public bool Available => true;

        /// <inheritdoc />
        public string ColumnGroupingName { get; set; }

        /// <inheritdoc />
        public double ColumnWeight => 1.0;

        /// <inheritdoc />
        public bool LiveUpdate => false;

        /// <inheritdoc />
        public bool ShowInTable => false;

        /// <inheritdoc />
        public bool IsCellInlineEditable => false;

        /// <inheritdoc />
        public Type ValueType => typeof(FrameworkElement);

        /// <summary>
        /// Gets or sets the custom visual.
        /// </summary>
        public object CurrentValueAsObject
        {
            get
            {
                return this._customVisual;
            }

            set
            {
                this._customVisual = (FrameworkElement)value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.CurrentValueAsObject)));
            }
        }

        /// <inheritdoc />
        public string DisplayString => this.Name;

        /// <inheritdoc />
        public bool IsViewable()
        {
            return true;
        }

        /// <inheritdoc />
        public IEnumerable<IAttribute> GetModelAttributes()
        {
            return Enumerable.Empty<IAttribute>();
        }

        /// <inheritdoc />
        public FrameworkElement GetViewModelControlForSettingsPanel()
        {
            return this._customVisual;
        }

        /// <inheritdoc />
        public IEnumerable<IViewModelAttributeActionList> CreateViewModelAttributeActionLists()
        {
            return Enumerable.Empty<IViewModelAttributeActionList>();
        }
    }
}
