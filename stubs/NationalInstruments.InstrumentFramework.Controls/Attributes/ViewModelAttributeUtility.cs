// Stand-in for the host framework's helpers for view-model attributes.
using System;

namespace NationalInstruments.InstrumentFramework
{
    /// <summary>
    /// Helpers for view-model attributes.
    /// </summary>
    public static class ViewModelAttributeUtility
    {
        /// <summary>
        /// Returns the most specific view-model attribute interface the attribute implements.
        /// </summary>
        public static Type GetViewModelInterfaceTypeForContentCreator(IViewModelAttribute viewModelAttribute)
        {
            switch (viewModelAttribute)
            {
                case IGroupViewModelAttribute _:
                    return typeof(IGroupViewModelAttribute);
                case IBooleanViewModelAttribute _:
                    return typeof(IBooleanViewModelAttribute);
                case IDoubleViewModelAttribute _:
                    return typeof(IDoubleViewModelAttribute);
                case IIntegerViewModelAttribute _:
                    return typeof(IIntegerViewModelAttribute);
                case IEnumViewModelAttribute _:
                    return typeof(IEnumViewModelAttribute);
                case IStringViewModelAttribute _:
                    return typeof(IStringViewModelAttribute);
                case IArrayViewModelAttribute _:
                    return typeof(IArrayViewModelAttribute);
                default:
                    return typeof(IViewModelAttribute);
            }
        }
    }
}
