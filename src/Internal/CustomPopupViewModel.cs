/*
 * View model behind a popup button and its panel. Setting any of its three properties always
 * raises a change notification, even if the value is unchanged. The main constructor first decides
 * from the attribute groups whether the button shows. It then builds the panel content from the
 * same groups plus any extra visuals, width and style.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using NationalInstruments.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal sealed class CustomPopupViewModel : BaseViewModel
    {
        public CustomPopupViewModel(IEnumerable<IGroupViewModelAttribute> groupViewModelAttributeList,
            Style popupButtonStyle,
            IEnumerable<FrameworkElement> customVisuals,
            double? controlWidth = null,
            Style style = null)
        {
            PopupButtonStyle = popupButtonStyle;
            // Visibility is decided before the content is built, and both use the same group list.
            UpdatePopupButtonVisibility(groupViewModelAttributeList);
            PopupContent = PopupPanelViewContentConverter.CreatePopupPanelControlContent(
                groupViewModelAttributeList, customVisuals, controlWidth, style);
        
        }

        /// <summary>
        /// The shorter form passes no extra visuals and leaves style at its null default.
        /// </summary>
        public CustomPopupViewModel (IEnumerable<IGroupViewModelAttribute> groupViewModelAttributeList,
            Style popupButtonStyle, double? controlWidth = null)
            : this(groupViewModelAttributeList, popupButtonStyle, Enumerable.Empty<FrameworkElement>(), controlWidth) { }
        

        private Style _popupButtonStyle;
        public Style PopupButtonStyle
        {
            get => _popupButtonStyle;
            set
            {
                _popupButtonStyle = value;
                NotifyPropertyChanged(nameof(PopupButtonStyle));
            }
        }
        private FrameworkElement _popupContent;

        public FrameworkElement PopupContent
        {
            get => _popupContent;
            set
            {
                _popupContent = value;
                NotifyPropertyChanged(nameof(PopupContent));
            }
        }
        
        private Visibility _popupButtonVisibility;
        public Visibility PopupButtonVisibility
        {
            get => _popupButtonVisibility;
            set
            {
                _popupButtonVisibility = value;
                NotifyPropertyChanged(nameof(PopupButtonVisibility));
            }
        }
        private void UpdatePopupButtonVisibility(IEnumerable<IGroupViewModelAttribute> groupViewModelAttributeList)
        {
            // Count() and ElementAt(i) may each walk the sequence again on every pass unless it is
            // a list. The loop makes the button Visible at the first group with any visible child.
            for (var i = 0; i < groupViewModelAttributeList.Count(); i++)
            {
                if (PopupPanelViewContentConverter.AnyAttributeVisible(groupViewModelAttributeList.ElementAt(i).Children))
                {
                    PopupButtonVisibility = Visibility.Visible;
                    return;
                }
            }
            // Reached when no group has a visible child, including an empty group list.
            PopupButtonVisibility = Visibility.Collapsed;
        }
    }
}
