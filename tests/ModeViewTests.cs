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
        public void SelectingAModesTabMakesItsModeActiveAndSelectingItAgainChangesNothing()
        {
            var instrument = TestInstrument.Create();
            var memento = instrument.Memento;
            var specAn = memento.ActiveMode;
            instrument.UpdateHardwareWithAction(memento.EnableModeAttributes.First(attribute => attribute.Label == SpecAn.TxpModeName).CreateUpdateAction(true, null));

            var specAnTab = ModeTab(instrument, specAn);
            specAnTab.IsSelected = true;
            Assert.Same(specAn, memento.ActiveMode);
            specAnTab.IsSelected = true;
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
