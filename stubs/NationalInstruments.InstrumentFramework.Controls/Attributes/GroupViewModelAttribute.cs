// Stand-in for the host framework's group view-model attribute.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Groups view-model attributes under a name; its model attributes are those of its children.
    /// </summary>
    internal sealed class GroupViewModelAttribute : IGroupViewModelAttribute
    {
        private IEnumerable<IViewModelAttribute> children = Enumerable.Empty<IViewModelAttribute>();

        /// <summary>
        /// Creates an empty group.
        /// </summary>
        public GroupViewModelAttribute(string name, bool groupSet, bool isGroup, IGroupViewModelAttribute parent, IHelpSource helpSource)
        {
            this.Name = name ?? string.Empty;
            this.ColumnGroupingName = this.Name;
            this.Parent = parent;
            this.HelpSource = helpSource;
        }

        /// <inheritdoc/>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the enclosing group; null when none.
        /// </summary>
        public IGroupViewModelAttribute Parent { get; }

        /// <summary>
        /// Gets the help that describes the group.
        /// </summary>
        public IHelpSource HelpSource { get; }

        /// <inheritdoc/>
        public IEnumerable<IViewModelAttribute> Children
        {
            get => this.children;
            set
            {
                this.children = value ?? Enumerable.Empty<IViewModelAttribute>();
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.Children)));
            }
        }

        /// <inheritdoc/>
        public string Name { get; }

        /// <inheritdoc/>
        public AttributeAccess Access => this.children.Any(child => child.Access == AttributeAccess.ReadWrite) ? AttributeAccess.ReadWrite : AttributeAccess.ReadOnly;

        /// <inheritdoc/>
        public bool Available => !this.children.Any() || this.children.Any(child => child.Available);

        /// <inheritdoc/>
        public string ColumnGroupingName { get; set; }

        /// <inheritdoc/>
        public double ColumnWeight => 1.0;

        /// <inheritdoc/>
        public bool LiveUpdate => false;

        /// <inheritdoc/>
        public bool ShowInTable => true;

        /// <inheritdoc/>
        public bool IsCellInlineEditable => false;

        /// <inheritdoc/>
        public Type ValueType => typeof(object);

        /// <summary>
        /// Gets the group's name; a group holds no value of its own, so setting does nothing.
        /// </summary>
        public object CurrentValueAsObject
        {
            get => this.Name;
            set
            {
            }
        }

        /// <inheritdoc/>
        public string DisplayString => this.Name;

        /// <inheritdoc/>
        public bool IsViewable()
        {
            return this.children.Any(child => child.IsViewable());
        }

        /// <inheritdoc/>
        public IEnumerable<IAttribute> GetModelAttributes()
        {
            return this.children.SelectMany(child => child.GetModelAttributes()).ToList();
        }

        /// <inheritdoc/>
        public FrameworkElement GetViewModelControlForSettingsPanel()
        {
            return new ContentControl { Content = this };
        }

        /// <inheritdoc/>
        public IEnumerable<IViewModelAttributeActionList> CreateViewModelAttributeActionLists()
        {
            return this.children.SelectMany(child => child.CreateViewModelAttributeActionLists()).ToList();
        }
    }
}
