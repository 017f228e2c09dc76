using System.Reflection;
using System.Runtime.CompilerServices;
using NationalInstruments.InstrumentFramework.RFSigAn.Driver;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using Xunit;
using Fake = NationalInstruments.InstrumentFramework.RFSigAn.Tests.ResultsLayoutTests.Fake;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Tests
{
    /// <summary>
    /// The panel's main view: its mode tabs and the graph panel of a mode, on the instrument made with the driver
    /// stand-in. The instrument view model, the mode view model's constructor and change handling, and the graph panel
    /// view model's constructor load WPF types, which do not load here; so the mode and graph panel view models are made
    /// without their constructors, holding what those constructors would give the members run here.
    /// </summary>
    public class ModeViewTests
    {
        [Fact]
        public void TheModesReportedToTheTabsFollowTheEnabledModesAndSelectingATabMakesItsModeActive()
        {
            var instrument = TestInstrument.Create();
            var memento = instrument.Memento;
            var specAn = memento.ActiveMode;
            var reports = new ModeReports();
            memento.ModeManager.AddModeCollectionObserver(reports);
            var enableTxp = memento.EnableModeAttributes.First(attribute => attribute.Label == SpecAn.TxpModeName);

            // Enabling a mode reports the mode the memento holds, which gets a tab, and makes it the active mode.
            instrument.UpdateHardwareWithAction(enableTxp.CreateUpdateAction(true, null));
            var txp = memento.ActiveMode;
            Assert.Equal(SpecAn.TxpModeName, txp.Name);
            Assert.Same(txp, reports.Added.Distinct().Single());
            Assert.Contains(txp, memento.Modes);

            // Selecting the first mode's tab makes it active; it is reported again, and already has its tab.
            reports.Added.Clear();
            var specAnTab = ModeTab(instrument, specAn);
            specAnTab.IsSelected = true;
            Assert.Same(specAn, memento.ActiveMode);
            Assert.Same(specAn, reports.Added.Single());
            specAnTab.IsSelected = true;
            Assert.Single(reports.Added);

            // Disabling the mode reports it removed, so its tab goes.
            instrument.UpdateHardwareWithAction(enableTxp.CreateUpdateAction(false, null));
            Assert.Same(txp, reports.Removed.Single());
            Assert.Same(specAn, memento.ActiveMode);
        }

        [Fact]
        public void AChangedAttributeReachesEveryCellOfTheGraphPanelWhileTheCellsInUseStayTheSame()
        {
            var instrument = TestInstrument.Create();
            var mode = instrument.Memento.ActiveMode;
            var cells = mode.LayoutManager.ResultContainers.SelectMany(column => column).Where(container => container.IsValid).Select(_ => Cell.Create()).ToList();
            Assert.Equal(3, cells.Count);
            var inUse = typeof(GraphPanelViewModel).GetMethod("GetInUsePlacementIndices", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { mode.LayoutManager.ResultContainers });
            var graphPanel = Uninitialized<GraphPanelViewModel>(("_mode", mode), ("_inUsePlacementIndices", inUse), ("_resultsContainerViewModelList", cells));
            instrument.AddAttributeObserver(graphPanel);

            instrument.Set(SpecAn.CenterFrequency, 1.5e9);
            var centerFrequency = instrument.Find(SpecAn.CenterFrequency);
            Assert.All(cells, cell => Assert.Contains(centerFrequency, ((Cell)(object)cell).Changes.Single()));
        }

        private static ModeViewModel ModeTab(Instrument instrument, IMode mode)
        {
            var viewModel = Fake.Of<IInstrumentViewModelInternal>(("get_Instrument", instrument), ("get_InstrumentMemento", instrument.Memento));
            return Uninitialized<ModeViewModel>(("_mode", mode), ("_instrumentViewModel", viewModel));
        }

        private static T Uninitialized<T>(params (string Field, object Value)[] fields)
        {
            var item = RuntimeHelpers.GetUninitializedObject(typeof(T));
            foreach (var (field, value) in fields)
            {
                typeof(T).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(item, value);
            }

            return (T)item;
        }

        /// <summary>
        /// Records the modes that the mode manager reports added and removed.
        /// </summary>
        private sealed class ModeReports : IAttributeSourceObserver
        {
            public List<IAttributeSource> Added { get; } = new List<IAttributeSource>();

            public List<IAttributeSource> Removed { get; } = new List<IAttributeSource>();

            public void OnAttributeSourcesChanged(IEnumerable<IAttributeSource> addedSources, IEnumerable<IAttributeSource> removedSources)
            {
                this.Added.AddRange(addedSources);
                this.Removed.AddRange(removedSources);
            }
        }

        /// <summary>
        /// A cell of the graph panel that records the changed attributes it is told of.
        /// </summary>
        public class Cell : DispatchProxy
        {
            public List<IReadOnlyCollection<IAttribute>> Changes { get; } = new List<IReadOnlyCollection<IAttribute>>();

            internal static IResultsContainerViewModel Create() => DispatchProxy.Create<IResultsContainerViewModel, Cell>();

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                if (targetMethod.Name == nameof(IInstrumentAttributeObserver.OnChangeAttributes))
                {
                    this.Changes.Add((IReadOnlyCollection<IAttribute>)args[1]);
                }

                return null;
            }
        }
    }
}
