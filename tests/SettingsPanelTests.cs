using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Input;
using NationalInstruments.InstrumentFramework.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.RF;
using NationalInstruments.InstrumentFramework.RFSigAn.Driver;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using NationalInstruments.InstrumentFramework.RFSigAn.Resources;
using Newtonsoft.Json.Linq;
using Xunit;
using INI = NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Tests
{
    /// <summary>
    /// The settings panel: which creator builds a mode's panel, the rules for which measurements run together, and the
    /// items the driver's panel builds: the carriers' tree, the list-mode table, the array editor, the action, the
    /// trigger header, the reference waveform popup and the per-carrier results.
    /// </summary>
    public class SettingsPanelTests
    {
        [Fact]
        public void PicksTheSingleMeasurementCreatorOnlyForASinglePanelThatMayShowOneMeasurement()
        {
            var multiple = new ModeSettingsPanel(SpecAn.ModeName);
            var single = Forward<IModeSettingsPanelSingleMeasurement>.Create(null, ("get_ModeName", _ => "Single"));
            var both = Forward<IBothModeSettingsPanels>.Create(null, ("get_ModeName", _ => "Both"));

            Assert.IsType<MultipleMeasurementsViewModelCreator>(SettingsPanelViewModelAttributesCreatorFactory.GetSettingsPanelViewModelCreator(multiple, true, null));
            Assert.IsType<SingleMeasurementViewModelCreator>(SettingsPanelViewModelAttributesCreatorFactory.GetSettingsPanelViewModelCreator(single, false, null));
            Assert.IsType<SingleMeasurementViewModelCreator>(SettingsPanelViewModelAttributesCreatorFactory.GetSettingsPanelViewModelCreator(both, true, null));
            Assert.IsType<MultipleMeasurementsViewModelCreator>(SettingsPanelViewModelAttributesCreatorFactory.GetSettingsPanelViewModelCreator(both, false, null));
        }

        [Fact]
        public void EnablingAMeasurementThatRunsAloneTurnsTheOthersOffAndViceVersa()
        {
            // The power measurement cannot run together with others; the spectrum measurement can. Both start enabled.
            var instrument = CreateInstrument(modeManager => Forward<IModeManager>.Create(modeManager, ("CreateMeasurements", arguments =>
                modeManager.CreateMeasurements((string)arguments[0], (IEnumerable<IDriverAttribute>)arguments[1], (IMarkerCollection)arguments[2], (AttributeCreationInfo)arguments[3]).Select(measurement => measurement.Name == SpecAn.Power
                    ? Forward<IMeasurement>.Create(measurement, ("get_SupportsCompositeMeasurement", _ => false))
                    : measurement).ToList())));
            bool Enabled(string tag) => ((IBooleanAttribute)instrument.Find(tag)).CurrentValue;

            instrument.Set(SpecAn.PowerEnabled, false);
            instrument.Set(SpecAn.PowerEnabled, true);
            Assert.True(Enabled(SpecAn.PowerEnabled));
            Assert.False(Enabled(SpecAn.SpectrumEnabled));

            instrument.Set(SpecAn.SpectrumEnabled, true);
            Assert.True(Enabled(SpecAn.SpectrumEnabled));
            Assert.False(Enabled(SpecAn.PowerEnabled));
        }

        [Fact]
        public void TheCarrierTreeAddsDuplicatesAndDeletesCarriersInTheSession()
        {
            var instrument = TestInstrument.Create();
            var tree = Handed(OpenTierTwoPanel(instrument), nameof(ITierTwoSettingsPanelBuilder.CreateRepeatedCapabilityUI));
            var carriers = ((IReadOnlyCollection<IRepeatedAttributesCollection>)tree[2]).Single();
            // The tree's root as RepeatedCapabilityUIViewModel makes it; the control that loads it is a WPF type.
            var root = new RootTreeItemViewModel((string)tree[1], (IReadOnlyCollection<IRepeatedAttributesCollection>)tree[2], CreateViewModel(instrument), new InMemoryStorageManager<IRepeatedAttributeGroupInfo>(), (ViewModelAttributeListCreatorDelegate)tree[3]);
            root.InitializeTreeItem();

            root.AddTreeItem.Single().Execute(null);
            root.InitializeTreeItem();
            IAttribute Carrier(int index, string tag) => carriers.CollectLeafNodeAttributesForIndex(index).First(attribute => attribute.Tag == tag);
            instrument.UpdateHardwareWithAction(Carrier(1, SpecAn.CarrierOffset).CreateUpdateAction(-2.5e6, null));
            instrument.UpdateHardwareWithAction(Carrier(1, SpecAn.CarrierBandwidth).CreateUpdateAction(1.5e6, null));
            root.Children[1].DuplicateTreeItem.Execute(null);
            root.InitializeTreeItem();
            Assert.Equal((3L, 3), ((long)Session(instrument, SpecAn.CarrierCount), carriers.Count));
            Assert.Equal((-2.5e6, 1.5e6), (((IDoubleAttribute)Carrier(2, SpecAn.CarrierOffset)).CurrentValue, ((IDoubleAttribute)Carrier(2, SpecAn.CarrierBandwidth)).CurrentValue));
            Assert.Equal((-2.5e6, 1.5e6), ((double)Session(instrument, "carrier2/" + SpecAn.CarrierOffset), (double)Session(instrument, "carrier2/" + SpecAn.CarrierBandwidth)));
            Assert.False(root.Children[1].DeleteTreeItem.CanExecute(null));

            root.Children[2].DeleteTreeItem.Execute(null);
            Assert.Equal(2L, (long)Session(instrument, SpecAn.CarrierCount));
        }

        [Fact]
        public void AListModeInsertReachesTheSessionsColumns()
        {
            var instrument = TestInstrument.Create();
            var columns = (IList<ListModeControlColumnParameters>)Handed(OpenTierTwoPanel(instrument), nameof(ITierTwoSettingsPanelBuilder.CreateListModeControlViewModelAttributes))[0];
            instrument.Set(SpecAn.ListFrequencies, new[] { 0.9e9, 2.1e9 });
            instrument.Set(SpecAn.ListReferenceLevels, new[] { -5.0, -15 });
            var table = new ListModeControlViewModel(CreateNotifyingViewModel(instrument), columns);

            Click(table.InsertCommand);
            Assert.Equal(3, table.DynamicDataGridViewModel.DynamicDataGridRowItems.Count);
            Assert.Equal(new[] { 0.9e9, 2.1e9, 1e9 }, Session(instrument, SpecAn.ListFrequencies).ToObject<double[]>());
            Assert.Equal(new[] { -5.0, -15, 0 }, Session(instrument, SpecAn.ListReferenceLevels).ToObject<double[]>());

            table.SelectedRowIndex = 0;
            Click(table.DeleteCommand);
            Assert.Equal(2, table.DynamicDataGridViewModel.DynamicDataGridRowItems.Count);
            Assert.Equal(new[] { 2.1e9, 1e9 }, Session(instrument, SpecAn.ListFrequencies).ToObject<double[]>());
            Assert.Equal(new[] { -15.0, 0 }, Session(instrument, SpecAn.ListReferenceLevels).ToObject<double[]>());

            // Without a queue on the thread, the notices run during the command, after each column is shortened.
            Click(table.DeleteCommand, queued: false);
            Assert.Equal(1, table.DynamicDataGridViewModel.DynamicDataGridRowItems.Count);
            Assert.Equal(new[] { 1e9 }, Session(instrument, SpecAn.ListFrequencies).ToObject<double[]>());
        }

        [Fact]
        public void TheArrayEditorAddsACopyOfTheElementAtTheIndexAndRemovesOnlyInside()
        {
            var instrument = TestInstrument.Create();
            var attributes = (Dictionary<string, IDriverAttribute>)OpenTierTwoPanel(instrument).Last(call => call.Name == nameof(ITierTwoSettingsPanelBuilder.CreateViewModelAttributesFromTags) && ((IEnumerable<string>)call.Arguments[0]).Contains(SpecAn.LimitLine)).Arguments[1];
            var limitLine = (DoubleArrayAttribute)attributes[SpecAn.LimitLine];
            instrument.Set(SpecAn.LimitLine, new[] { -10.0, -20 });
            // The editor as DoubleArrayAttributeCustomVisualStrategy makes it for the panel; its view is a WPF type.
            var editor = new ArrayConfigurationViewModel<double>((BaseArrayViewModelAttribute<double>)limitLine.CreateViewModelAttribute(instrument), CreateViewModel(instrument));

            editor.AddCommand.Execute(new ArrayIndexData(1));
            Assert.Equal(new[] { -10.0, -20, -20 }, Session(instrument, SpecAn.LimitLine).ToObject<double[]>());
            editor.AddCommand.Execute(new ArrayIndexData(9));
            editor.RemoveCommand.Execute(new ArrayIndexData(3));
            Assert.Equal(new[] { -10.0, -10, -20 }, Session(instrument, SpecAn.LimitLine).ToObject<double[]>());
            Assert.False(editor.RemoveCommand.CanExecute(new ArrayIndexData(4)));
        }

        [Fact]
        public void TheActionSetsTheReferenceLevelFromTheLastPeak()
        {
            var instrument = TestInstrument.Create();
            instrument.Set(SpecAn.ReferenceLevel, -20.0);
            instrument.StartInstrument();
            instrument.Poll();
            instrument.StopInstrument();
            instrument.Set(SpecAn.ReferenceLevel, 0.0);

            // What the button of ActionAttributeCustomVisualStrategy runs for an action that executes, then resumes.
            var action = (ActionAttribute)instrument.Find(SpecAn.ReferenceLevelFromPeak);
            Assert.Equal(ActionBehavior.ExecuteThenResume, action.ActionBehavior);
            instrument.UpdateHardwareWithAction(new UpdateAction(action.CurrentValue, UpdateBehavior.ApplyAllUpdatesInModelToHwAndResume));
            Assert.Equal(-20, ((IDoubleAttribute)instrument.Find(SpecAn.ReferenceLevel)).CurrentValue, 3);
        }

        [Fact]
        public void AForcedTriggerStartsTheAcquisitionThatWaitsForItsTrigger()
        {
            var instrument = TestInstrument.Create();
            var attributes = (Dictionary<string, IDriverAttribute>)Handed(OpenTierTwoPanel(instrument), nameof(ITierTwoSettingsPanelBuilder.CreateGroupViewModelAttributes))[0];
            (IEnumAttribute<long> Type, IBooleanAttribute Force) header = default;
            new ModeSettingsPanel(SpecAn.ModeName).CreateTriggerSection(null, null, attributes, (type, force) => { header = (type, force); return Forward<IDisposable>.Create(null); });
            var session = (DriverOperations)instrument.InstrumentOperations.DriverOperations;

            instrument.UpdateHardwareWithAction(header.Type.CreateUpdateAction(1L, null));
            instrument.StartInstrument();
            instrument.Poll();
            Assert.False(session.IsMeasurementDone());

            // The trigger header's view model as the panel's trigger section makes it; its view is a WPF type.
            new TriggerHeaderViewModel(CreateViewModel(instrument), header.Type, header.Force).ForceTriggerCommand.Execute(null);
            Assert.True(session.IsMeasurementDone());
        }

        [Fact]
        public void TheReferenceWaveformsOkWithAMissingFileReportsAnError()
        {
            var instrument = TestInstrument.Create();
            var popup = Handed(OpenTierTwoPanel(instrument), nameof(ITierTwoSettingsPanelBuilder.CreateReferenceWaveformPopup));
            var (file, idle, signalType, download) = ((IStringAttribute)popup[0], (IBooleanAttribute)popup[1], (IEnumAttribute<long>)popup[2], (IBooleanAttribute)popup[3]);
            var missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".tdms");

            // The update of ReferenceWaveformPopupViewModel's OK, whose handler also closes its window, a WPF type.
            var error = Assert.Throws<FileNotFoundException>(() => instrument.UpdateHardwareWithAction(new UpdateAction(
                () =>
                {
                    file.CurrentValue = missing;
                    idle.CurrentValue = true;
                    signalType.CurrentValue = 1;
                    download.CurrentValue = true;
                    download.MarkDirty();
                },
                UpdateBehavior.Action | UpdateBehavior.RefreshView)));
            Assert.Equal(missing, error.FileName);

            // The popup opened again starts from the file set, so an OK without browsing keeps it.
            Assert.Equal(missing, new ReferenceWaveformPopupViewModel(instrument, file, idle, signalType, download).FilePath);
        }

        [Fact]
        public void ThePowerOfEachCarrierIsShownWithAnIndexSelector()
        {
            var instrument = TestInstrument.Create();
            instrument.Set(SpecAn.CarrierCount, 2L);
            var carriers = instrument.Memento.ActiveMode.AllAttributeCollections.First(collection => collection.IndexAttribute.Tag == SpecAn.CarrierIndex);
            instrument.UpdateHardwareWithAction(carriers.CollectLeafNodeAttributesForIndex(1).First(attribute => attribute.Tag == SpecAn.CarrierOffset).CreateUpdateAction(3e6, null));
            instrument.StartInstrument();
            instrument.Poll();
            instrument.StopInstrument();

            var power = instrument.Memento.ActiveMode.Measurements.Single(measurement => measurement.Name == SpecAn.Power);
            var grouping = power.ResultsTablesGroupings.Single();
            Assert.Equal(new[] { "Carrier 0", "Carrier 1" }, new IndexSelectorViewModel(grouping.CreateIndexAttributes().Single(), null).IndicesDictionary.Values);
            Assert.Equal(1, grouping.UpdateIndexAttributes(new[] { 1 }).Single().CurrentValue);
            Assert.Empty(instrument.Memento.ActiveMode.Measurements.Single(measurement => measurement.Name == SpecAn.Spectrum).ResultsTablesGroupings.Single().CreateIndexAttributes());
            // The 0 dBm tone fills carrier 0; carrier 1, 3 MHz above it, and the adjacent channels hold 1 MHz of noise at -160 dBm/Hz.
            var results = power.GetAllCollections().Single();
            double Power(IRepeatedAttributesCollection collection, int index) => ((IDoubleAttribute)collection.CollectLeafNodeAttributesForIndex(index).Single()).CurrentValue;
            Assert.Equal(0, Power(results, 0), 1);
            Assert.Equal(-100, Power(results, 1), 0);
            Assert.Equal(-100, Power(results.GetRepeatedAttributeCollectionsForIndex(0).Single(), 1), 0);
        }

        /// <summary>
        /// Creates the instrument as <see cref="TestInstrument.Create"/> does, with the driver's mode manager replaced.
        /// </summary>
        private static Instrument CreateInstrument(Func<IModeManager, IModeManager> replaceModeManager)
        {
            var devices = new DeviceManager("Analyzer1");
            var deviceManager = Forward<INI.IDeviceManager>.Create(devices, ("GetDeviceCapabilities", arguments =>
            {
                var capabilities = (IDeviceCapabilities)devices.GetDeviceCapabilities((DeviceIdentifier)arguments[0]);
                return Forward<IDeviceCapabilities>.Create(capabilities, ("CreateModeManager", _ => replaceModeManager(capabilities.CreateModeManager())));
            }));
            var instrument = (Instrument)new InstrumentFactory().CreateInstrument(new InstrumentConstructorParameters(new DriverFactory(), new GrpcDeviceServerIdentifier("localhost"), deviceManager));
            instrument.NotificationCollection.AddObserver(Forward<IInstrumentNotificationCollectionObserver>.Create(null, ("OnError", arguments => { ExceptionDispatchInfo.Throw((Exception)arguments[1]); return null; })));
            instrument.Initialize();
            return instrument;
        }

        /// <summary>
        /// The panel's view of the instrument, as the instrument view model gives it (that one is a WPF type).
        /// </summary>
        private static IInstrumentViewModelInternal CreateViewModel(Instrument instrument)
        {
            return Forward<IInstrumentViewModelInternal>.Create(null, ("get_Instrument", _ => instrument), ("get_InstrumentMemento", _ => instrument.Memento));
        }

        /// <summary>
        /// The panel's view of the instrument, whose registered action lists are told of each change, as the instrument
        /// view model's base does (that one cannot be made here: the instrument view model is a WPF type).
        /// </summary>
        private static IInstrumentViewModelInternal CreateNotifyingViewModel(Instrument instrument)
        {
            var lists = new List<IViewModelAttributeActionList>();
            instrument.AddAttributeObserver(Forward<IInstrumentAttributeObserver>.Create(null, ("OnChangeAttributes", arguments =>
            {
                lists.ToList().ForEach(list => list.NotifyChangedAttributeObservers((IReadOnlyCollection<IAttribute>)arguments[1]));
                return null;
            })));
            return Forward<IInstrumentViewModelInternal>.Create(
                null,
                ("get_Instrument", _ => instrument),
                ("AddAttributeActionList", arguments => { lists.Add((IViewModelAttributeActionList)arguments[0]); return null; }));
        }

        /// <summary>
        /// Runs the command as a click does: on the UI thread, whose queue then runs what the command posted to it. A thread
        /// that is not queued has nothing to post to.
        /// </summary>
        private static void Click(ICommand command, bool queued = true)
        {
            var previous = SynchronizationContext.Current;
            var queue = new QueueingContext();
            SynchronizationContext.SetSynchronizationContext(queued ? queue : null);
            try
            {
                command.Execute(null);
                queue.Run();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        /// <summary>
        /// Builds the tier-two panel of the instrument's active mode as the host opens it, every item of the mode's
        /// settings and the de-embedding item, with a builder that records what the driver's panel hands it: the
        /// plug-in's builders create WPF controls from those.
        /// </summary>
        internal static List<(string Name, object[] Arguments)> OpenTierTwoPanel(Instrument instrument)
        {
            var builder = DispatchProxy.Create<ITierTwoSettingsPanelBuilder, PanelBuilder>();
            ((PanelBuilder)(object)builder).Updater = instrument;
            var mode = instrument.Memento.ActiveMode;
            mode.InitializeSettingsPanelViewModelCreator();
            foreach (var item in mode.CollectTierTwoInformation(builder).Where(host => host.Key != Strings.Measurements).SelectMany(host => host.Value.TierTwoListItems).OfType<InstrumentPanelsTierTwoListItem>())
            {
                item.ViewModelAttributeListCreator().ToList();
            }

            return ((PanelBuilder)(object)builder).Calls;
        }

        /// <summary>
        /// Gets what the driver's panel last handed the builder's member.
        /// </summary>
        internal static object[] Handed(List<(string Name, object[] Arguments)> calls, string member)
        {
            return calls.Last(call => call.Name == member).Arguments;
        }

        /// <summary>
        /// Reads a setting of the spectrum analysis mode as the driver session exports it.
        /// </summary>
        private static JToken Session(Instrument instrument, string key)
        {
            ((DriverOperations)instrument.InstrumentOperations.DriverOperations).ExportConfiguration(null, out var configuration, out _);
            return JObject.Parse(configuration)["Modes"][SpecAn.ModeName][key];
        }

        /// <summary>
        /// Keeps what is posted to it until it is run.
        /// </summary>
        private sealed class QueueingContext : SynchronizationContext
        {
            private readonly Queue<(SendOrPostCallback Callback, object State)> _posted = new Queue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback callback, object state) => this._posted.Enqueue((callback, state));

            public void Run()
            {
                while (this._posted.TryDequeue(out var posted))
                {
                    posted.Callback(posted.State);
                }
            }
        }

        /// <summary>
        /// A mode panel of both kinds.
        /// </summary>
        public interface IBothModeSettingsPanels : IModeSettingsPanelSingleMeasurement, IModeSettingsPanelMultipleMeasurements
        {
        }

        /// <summary>
        /// Implements <typeparamref name="T"/> by the given members, by name; the others go to the inner object, or do
        /// nothing when there is none.
        /// </summary>
        public class Forward<T> : DispatchProxy where T : class
        {
            private object _inner;
            private Dictionary<string, Func<object[], object>> _members;

            public static T Create(object inner, params (string Name, Func<object[], object> Member)[] members)
            {
                var proxy = DispatchProxy.Create<T, Forward<T>>();
                var forward = (Forward<T>)(object)proxy;
                forward._inner = inner;
                forward._members = members.ToDictionary(member => member.Name, member => member.Member);
                return proxy;
            }

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                if (this._members.TryGetValue(targetMethod.Name, out var member))
                {
                    return member(args);
                }

                try
                {
                    return this._inner == null ? null : targetMethod.Invoke(this._inner, args);
                }
                catch (TargetInvocationException exception)
                {
                    ExceptionDispatchInfo.Throw(exception.InnerException);
                    throw;
                }
            }
        }

        /// <summary>
        /// Records each call of the driver's panel and returns no items, so the panel's lists build without WPF; a
        /// collection's count gets its view model attribute, as the plug-in's builder gives it.
        /// </summary>
        public class PanelBuilder : DispatchProxy
        {
            public List<(string Name, object[] Arguments)> Calls { get; } = new List<(string, object[])>();

            public IAttributeUpdateStrategy Updater { get; set; }

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                this.Calls.Add((targetMethod.Name, args));
                if (targetMethod.Name == nameof(ITierTwoSettingsPanelBuilder.CreateCountViewModelAttributeFromCollection))
                {
                    ((Dictionary<string, IRepeatedAttributesCollection>)args[1])[(string)args[0]].TryCreateViewModelAttributeForCountAttribute(this.Updater, out var count);
                    return count;
                }

                return targetMethod.ReturnType == typeof(IInstrumentPanelsTierTwoListItem)
                    ? InstrumentPanelsTierTwoListItemFactory.CreateInstrumentPanelsTierTwoSeparator()
                    : targetMethod.ReturnType == typeof(IEnumerable<IViewModelAttribute>) ? Enumerable.Empty<IViewModelAttribute>() : null;
            }
        }
    }
}
