using NationalInstruments.InstrumentFramework.Document.Design;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Many of our palette window vi's use a nested tree structure of AttributeGroups, and wish to collapse
    /// down to a single list of attribute groups for a single popup window.
    /// This helper method will handle that collapse and mapping to a new viewmodel hierarchy that
    /// the view content converter already expects
    /// </summary>
    public static class PopupPanelViewContentConverter
    {
        /// <param name="controlWidth">this value is optional, if not passed, grid columns will be sized automatically based on the combobox width</param>
        /// <param name="popupStyle">optional style to use instead of the default popup style</param>
        public static FrameworkElement CreatePopupPanelControlContent(IEnumerable<IGroupViewModelAttribute> groupViewModelAttributeList, double? controlWidth = null, Style popupStyle = null)
        {
            // Use this overload when no custom visuals need to appear above the groups.
            return CreatePopupPanelControlContent(groupViewModelAttributeList, Enumerable.Empty<FrameworkElement>(), controlWidth, popupStyle);
        }

        /// <param name="customVisuals">custom visual list will sit above the group view model attribute list so you can create similar comboboxes with a descriptive label or custom images</param>
        /// <param name="controlWidth">this value is optional, if not passed, grid columns will be sized automatically based on the combobox width</param>
        /// <param name="popupStyle">optional style to use instead of the default popup style</param>
        public static FrameworkElement CreatePopupPanelControlContent(IEnumerable<IGroupViewModelAttribute> groupViewModelAttributeList, IEnumerable<FrameworkElement> customVisuals, double? controlWidth, Style popupStyle = null)
        {
            // Falls back to the shared style from the resource dictionary when no style is given.
            var popupPanel = new StackPanel()
            {
                Style = popupStyle ?? _popupPanelStyle
            };

            // Custom visuals are added first so they sit above every group.
            foreach (var visual in customVisuals)
            {
                popupPanel.Children.Add(visual);
            }

            PopulatePopupPanelControlContent(groupViewModelAttributeList, popupPanel, controlWidth);

            return popupPanel;
        }

        private static void PopulatePopupPanelControlContent(IEnumerable<IGroupViewModelAttribute> groupViewModelAttributeList, Panel popupPanel, double? controlWidth)
        {
            var atLeastOneFilledGroup = false;
            // Count and ElementAt enumerate the sequence again on every pass, so a lazy source is
            // re-evaluated each time, with cost that grows with the square of the group count.
            for (int i = 0; i < groupViewModelAttributeList.Count(); ++i)
            {
                var groupedAttribute = groupViewModelAttributeList.ElementAt(i);
                var attributeList = groupedAttribute.Children;

                if (AnyAttributeVisible(attributeList))
                {
                    // A separator goes only between visible groups, so hidden groups leave no
                    // empty gap and none appears before the first group.
                    if (atLeastOneFilledGroup)
                    {
                        popupPanel.Children.Add(CreatePopupSeparator());
                    }

                    // With no width given the label column sizes to its content; otherwise every
                    // group gets the same fixed width.
                    GridLength labelColumnWidth = !controlWidth.HasValue ? GridLength.Auto : new GridLength(controlWidth.Value);
                    popupPanel.Children.Add(InstrumentPanelsViewContentConverter.CreateTierTwoControlContent(attributeList, labelColumnWidth));
                    atLeastOneFilledGroup = true;
                }
            }
        }

        private static FrameworkElement CreatePopupSeparator()
        {
            return new System.Windows.Shapes.Rectangle()
            {
                Height = 1,
                Width = double.NaN,
                Stretch = System.Windows.Media.Stretch.Fill,
                Fill = _popupPanelSeparatorBrush,
                Margin = new Thickness(0, 5, 0, 5)
            };
        }

        /// <summary>
        /// Searches nested groups recursively; a null list, or a group with no viewable leaf,
        /// counts as not visible.
        /// </summary>
        public static bool AnyAttributeVisible(IEnumerable<IViewModelAttribute> viewModelAttributeList)
        {
            if (viewModelAttributeList != null)
            {
                // if there are any attributes visible in the palette, we'll show the group box control.

                // otherwise, we hide it to prove put up a cleaner looking palette even though the 
                // individual attributes may be Available.

                foreach (var attribute in viewModelAttributeList)
                {
                    // Groups never count as visible on their own; only a viewable leaf somewhere
                    // below them does.
                    if (attribute is IGroupViewModelAttribute group)
                    {
                        if (AnyAttributeVisible(group.Children))
                        {
                            return true;
                        }
                    }
                    else if (attribute.IsViewable())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Built once per type when the class is first used, so the style and brush lookups below
        /// throw then if either key is missing.
        /// </summary>
        private static readonly ResourceDictionary _popupPanelResources = RFSigAnResources.GetReference();
        private static readonly Style _popupPanelStyle = (Style)_popupPanelResources["CustomPopupStyle"];
        private static readonly System.Windows.Media.SolidColorBrush _popupPanelSeparatorBrush = (System.Windows.Media.SolidColorBrush)_popupPanelResources["SettingsPanelBlockSeparatorBrush"];
    }
}
