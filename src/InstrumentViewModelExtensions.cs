using NationalInstruments.Core;
using System;
using NationalInstruments;
using System.Collections.Generic;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Extension methods for <see cref="IInstrumentViewModel"/>.
    /// </summary>
    public static class InstrumentViewModelExtensions
    {
        /// <summary>
        /// Registers an ordered collection of attribute action lists with the <see cref="IInstrumentViewModel"/>.
        /// Returns what should be disposed during instrument tab dispose to unregister those attribute action lists.
        /// </summary>
        /// <param name="instrumentViewModel">The instrument view model to register action lists agains.</param>
        /// <param name="viewModelAttributes">Collection of view model attributes to get action lists from and register.</param>
        /// <returns>What to dispose of during instrument tab disposal to unregister the action lists.</returns>
        public static IDisposable CreateDisposableViewModelActionList(this IInstrumentViewModel instrumentViewModel, params IViewModelAttributeActionListProvider[] viewModelAttributes)
        {
            // Only wraps the params array so both overloads share one registration path.
            return CreateDisposableViewModelActionList(instrumentViewModel, viewModelAttributes.AsEnumerable());
        }

        /// <summary>
        /// Registers an ordered collection of attribute action lists with the <see cref="IInstrumentViewModel"/>.
        /// Returns what should be disposed during instrument tab dispose to unregister those attribute action lists.
        /// </summary>
        /// <param name="instrumentViewModel">The instrument view model to register action lists agains.</param>
        /// <param name="viewModelAttributes">Collection of view model attributes to get action lists from and register.</param>
        /// <returns>What to dispose of during instrument tab disposal to unregister the action lists.</returns>
        public static IDisposable CreateDisposableViewModelActionList(this IInstrumentViewModel instrumentViewModel, IEnumerable<IViewModelAttributeActionListProvider> viewModelAttributes)
        {
            // ToArray fixes the lists now, so removal later undoes exactly the lists that were
            // added, even if the providers would give different lists by then.
            var attributeActionLists = viewModelAttributes.SelectMany(x => x.CreateViewModelAttributeActionLists()).ToArray();
            // Use EnumerableHelper.ForEach instead of a foreach loop as both this and the lambda below are complex variable captures used throughout.
            EnumerableHelper.ForEach(attributeActionLists, instrumentViewModel.AddAttributeActionList);

            // Disposing removes the same list instances in the order they were added; disposing
            // twice removes them twice.
            return new DisposeAction(() =>
            {
                EnumerableHelper.ForEach(attributeActionLists, instrumentViewModel.RemoveAttributeActionList);
            });
        }
    }
}
