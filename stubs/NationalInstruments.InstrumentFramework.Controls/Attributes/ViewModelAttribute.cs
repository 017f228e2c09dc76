// Stand-in for the host framework's base view-model attribute that wraps one model attribute.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Shows one model attribute: its value, access and state; setting the value updates the model attribute.
    /// </summary>
    /// <typeparam name="T">The type of the value.</typeparam>
    public class ViewModelAttribute<T> : IViewModelAttribute
    {
        /// <summary>
        /// Creates a view-model attribute for a model attribute.
        /// </summary>
        public ViewModelAttribute(IAttributeUpdateStrategy attributeUpdateStrategy, IAttribute attribute, IGroupViewModelAttribute parent, string name, ViewModelAttributeOptions options = ViewModelAttributeOptions.None)
        {
            this.AttributeUpdateStrategy = attributeUpdateStrategy;
            this.ModelAttribute = attribute;
            this.Parent = parent;
            this.Name = name ?? string.Empty;
            this.ColumnGroupingName = this.Name;
        }

        /// <inheritdoc/>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the model attribute shown.
        /// </summary>
        public IAttribute ModelAttribute { get; }

        /// <summary>
        /// Gets the group the attribute belongs to; null when none.
        /// </summary>
        public IGroupViewModelAttribute Parent { get; }

        /// <inheritdoc/>
        public string Name { get; }

        /// <inheritdoc/>
        public AttributeAccess Access => this.ModelAttribute.Access;

        /// <inheritdoc/>
        public bool Available => this.ModelAttribute.Available;

        /// <inheritdoc/>
        public string ColumnGroupingName { get; set; }

        /// <inheritdoc/>
        public double ColumnWeight => 1.0;

        /// <inheritdoc/>
        public bool LiveUpdate => false;

        /// <inheritdoc/>
        public bool ShowInTable => true;

        /// <inheritdoc/>
        public virtual bool IsCellInlineEditable => this.Access == AttributeAccess.ReadWrite;

        /// <inheritdoc/>
        public virtual Type ValueType => typeof(T);

        /// <inheritdoc/>
        public virtual object CurrentValueAsObject
        {
            get => this.ModelAttribute is Attribute<T> attribute ? attribute.CurrentValue : default(T);
            set => this.UpdateAttribute(this.ModelAttribute, (T)value);
        }

        /// <inheritdoc/>
        public virtual string DisplayString => Convert.ToString(this.CurrentValueAsObject, CultureInfo.CurrentCulture) ?? string.Empty;

        /// <summary>
        /// Gets the strategy the attribute was created for.
        /// </summary>
        protected IAttributeUpdateStrategy AttributeUpdateStrategy { get; }

        /// <inheritdoc/>
        public bool IsViewable()
        {
            return this.ModelAttribute.IsViewable();
        }

        /// <inheritdoc/>
        public IEnumerable<IAttribute> GetModelAttributes()
        {
            return new[] { this.ModelAttribute };
        }

        /// <inheritdoc/>
        public FrameworkElement GetViewModelControlForSettingsPanel()
        {
            return new ContentControl { Content = this };
        }

        /// <inheritdoc/>
        public IEnumerable<IViewModelAttributeActionList> CreateViewModelAttributeActionLists()
        {
            var actionList = AttributeActionListFactory.CreateViewModelAttributeActionList(this.NotifyPropertyChanged);
            this.CreateViewModelAttributeActionList(actionList);
            return new[] { actionList };
        }

        /// <summary>
        /// Fills the action list; the base reports that all properties changed when the model attribute changes.
        /// </summary>
        protected virtual void CreateViewModelAttributeActionList(IViewModelAttributeActionList viewModelAttributeActionList)
        {
            viewModelAttributeActionList.Add(this, () => this.NotifyPropertyChanged(string.Empty));
        }

        /// <summary>
        /// Sets a value on a model attribute through its update action, which the instrument applies when the
        /// update strategy is one; otherwise the action runs at once.
        /// </summary>
        protected void UpdateAttribute(IAttribute attribute, T value)
        {
            var updateAction = attribute.CreateUpdateAction(value, null);
            if (this.AttributeUpdateStrategy is IInstrument instrument)
            {
                instrument.UpdateHardwareWithAction(updateAction);
            }
            else
            {
                updateAction.Execute();
            }

            this.NotifyPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Raises <see cref="PropertyChanged"/>; an empty name means all properties.
        /// </summary>
        protected void NotifyPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
