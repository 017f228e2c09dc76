// Stand-in for the host framework's builder of tier-two settings lists.
namespace NationalInstruments.InstrumentFramework
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using NationalInstruments.InstrumentFramework.RF;

    /// <summary>
    /// Collects tier-two settings: items, custom visuals and groups, in the order they are added.
    /// </summary>
    public class TierTwoViewModelAttributeBuilder : ITierTwoViewModelAttributeBuilder
    {
        private readonly List<IViewModelAttribute> _viewModelAttributes = new List<IViewModelAttribute>();
        private readonly Stack<List<IViewModelAttribute>> _openGroupChildren = new Stack<List<IViewModelAttribute>>();
        private readonly Stack<IGroupViewModelAttribute> _openGroups = new Stack<IGroupViewModelAttribute>();

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public TierTwoViewModelAttributeBuilder(IAttributeUpdateStrategy attributeUpdater)
        {
            this.AttributeUpdater = attributeUpdater;
        }

        /// <summary>
        /// Gets the strategy that applies attribute changes.
        /// </summary>
        public IAttributeUpdateStrategy AttributeUpdater { get; }

        /// <summary>
        /// Gets the top-level entries added so far.
        /// </summary>
        public IEnumerable<IViewModelAttribute> ViewModelAttributes => this._viewModelAttributes;

        /// <inheritdoc />
        public void AddItem(IViewModelAttribute viewModelAttribute)
        {
            if (this._openGroupChildren.Count > 0)
            {
                this._openGroupChildren.Peek().Add(viewModelAttribute);
            }
            else
            {
                this._viewModelAttributes.Add(viewModelAttribute);
            }
        }

        /// <summary>
        /// Adds a custom visual in a row sized to its content.
        /// </summary>
        public void AddCustomItem(FrameworkElement customVisual)
        {
            this.AddCustomItem(customVisual, GridLength.Auto);
        }

        /// <inheritdoc />
        public void AddCustomItem(FrameworkElement customVisual, GridLength rowHeight)
        {
            this.AddItem(new CustomVisualViewModelAttribute(customVisual, rowHeight));
        }

        /// <summary>
        /// Opens a group; items added until the result is disposed become its children.
        /// </summary>
        public IDisposable AddGroup(string name)
        {
            var parent = this._openGroups.Count > 0 ? this._openGroups.Peek() : null;
            var group = ViewModelAttributeFactory.CreateGroupViewModelAttribute(name, true, true, parent);
            this.AddItem(group);
            var children = new List<IViewModelAttribute>();
            this._openGroups.Push(group);
            this._openGroupChildren.Push(children);
            return new GroupCloser(() =>
            {
                group.Children = children;
                this._openGroups.Pop();
                this._openGroupChildren.Pop();
            });
        }

        private sealed class GroupCloser : IDisposable
        {
            private readonly Action _close;

            public GroupCloser(Action close)
            {
                this._close = close;
            }

            public void Dispose()
            {
                this._close();
            }
        }
    }
}
