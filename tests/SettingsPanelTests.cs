using System.Reflection;
using System.Runtime.ExceptionServices;
using NationalInstruments.InstrumentFramework.Controls.Primitives;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.RFSigAn.Driver;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using Xunit;
using INI = NationalInstruments.InstrumentFramework;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Tests
{
    /// <summary>
    /// The settings panel: which creator builds a mode's panel, the rules for which measurements run together, the
    /// repeated-capability tree, the list-mode table, the array editor and the de-embedding popup.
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
        public void TreeAddsDuplicatesAndDeletesCarrierGroups()
        {
            var instrument = CreateInstrument(modeManager => Forward<IModeManager>.Create(modeManager, ("CreateModeRepeatedAttributesCollections", _ => new[] { CreateCarriers() })));
            var carriers = instrument.Memento.ActiveMode.AllAttributeCollections.Last();
            // The tree's root as RepeatedCapabilityUIViewModel makes it; the control that loads it is a WPF type.
            var root = new RootTreeItemViewModel("Carriers", new[] { carriers }, CreateViewModel(instrument), new InMemoryStorageManager<IRepeatedAttributeGroupInfo>(), Enumerable.Empty<IViewModelAttribute>);
            root.InitializeTreeItem();

            root.Children[1].DuplicateTreeItem.Execute(null);
            root.InitializeTreeItem();
            Assert.Equal(3, carriers.Count);
            Assert.False(root.Children[1].DeleteTreeItem.CanExecute(null));

            root.Children[2].DeleteTreeItem.Execute(null);
            root.AddTreeItem.Single().Execute(null);
            root.InitializeTreeItem();
            Assert.Equal(3, carriers.Count);
            Assert.Equal("Carrier 2", root.Children[2].Name);
        }

        [Fact]
        public void ListModeTableInsertsAndDeletesRowsInEveryColumn()
        {
            var instrument = TestInstrument.Create();
            var frequencies = new DoubleArrayAttribute(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Default, new HelpSource(), new[] { 1e9 }, 2e9, 0, 6e9, null);
            var powers = new DoubleArrayAttribute(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Default, new HelpSource(), new[] { -10.0 }, 0, -100, 30, null);
            var table = new ListModeControlViewModel(CreateViewModel(instrument), new[] { new ListModeControlColumnParameters(frequencies, new[] { 2e9 }), new ListModeControlColumnParameters(powers, new[] { 0.0 }) });

            table.InsertCommand.Execute(null);
            Assert.Equal(new[] { 1e9, 2e9 }, frequencies.CurrentValue);
            Assert.Equal(new[] { -10.0, 0 }, powers.CurrentValue);
            Assert.Equal(1, table.SelectedRowIndex);

            table.SelectedRowIndex = 0;
            table.DeleteCommand.Execute(null);
            Assert.Equal(new[] { 2e9 }, frequencies.CurrentValue);
            Assert.Equal(new[] { 0.0 }, powers.CurrentValue);
            Assert.Equal(0, table.SelectedRowIndex);
        }

        [Fact]
        public void ArrayEditorCopiesTheElementAtTheIndexOrTheFirstAndRemovesOnlyInside()
        {
            var values = new DoubleArrayAttribute(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Default, new HelpSource(), new[] { 1.0, 2, 3 }, 0, 0, 10, null);
            var editor = new ArrayConfigurationViewModel<double>((BaseArrayViewModelAttribute<double>)values.CreateViewModelAttribute(TestInstrument.Create()), null);

            editor.AddCommand.Execute(new ArrayIndexData(1));
            Assert.Equal(new[] { 1.0, 2, 2, 3 }, values.CurrentValue);
            editor.AddCommand.Execute(new ArrayIndexData(9));
            Assert.Equal(new[] { 1.0, 1, 2, 2, 3 }, values.CurrentValue);
            editor.RemoveCommand.Execute(new ArrayIndexData(0));
            Assert.Equal(new[] { 1.0, 2, 2, 3 }, values.CurrentValue);
            Assert.False(editor.RemoveCommand.CanExecute(new ArrayIndexData(4)));
        }

        [Fact]
        public void DeembeddingPopupLoadsTheFileIntoTheActiveTableOfTheSelectedPort()
        {
            var instrument = TestInstrument.Create();
            // The load is taken where the view model hands it to the instrument, to see the parameters it is given.
            var loaded = new List<DeembeddingParameters>();
            var viewModel = Forward<IInstrumentViewModelInternal>.Create(null, ("LoadSParameterExternalAttenuationTableFromS2pFile", arguments => { loaded.Add((DeembeddingParameters)arguments[0]); return null; }));
            var table = new EnumAttribute<string>(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Default, new HelpSource(), new Dictionary<string, string> { { "PlaneA/Table1", "PlaneA/Table1" }, { "NoSlash", "NoSlash" } }, "PlaneA/Table1");

            var popup = new DeembeddingPopUpViewModel(viewModel, instrument.Memento.ActiveMode.SelectedPortAttribute, table) { FilePath = "x.s2p", SelectedInterpolation = InterpolationType.Spline };
            popup.OkCommand.Execute(null);
            table.CurrentValue = "NoSlash";
            new DeembeddingPopUpViewModel(viewModel, instrument.Memento.ActiveMode.SelectedPortAttribute, table).OkCommand.Execute(null);

            Assert.Equal(("x.s2p", SpecAn.DefaultPort, "PlaneA", "Table1", SParameterOrientation.Port2TowardsDUT, InterpolationType.Spline, LinearInterpolationFormat.RealAndImaginary),
                (loaded[0].S2pFilePath, loaded[0].Port, loaded[0].CalibrationPlaneName, loaded[0].TableName, loaded[0].SParameterOrientation, loaded[0].InterpolationType, loaded[0].LinearInterpolationFormat));
            Assert.Equal((string.Empty, string.Empty), (loaded[1].CalibrationPlaneName, loaded[1].TableName));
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
        /// A driver layer's collection of two carriers, each with its own frequency.
        /// </summary>
        private static IRepeatedAttributesCollection CreateCarriers()
        {
            var index = new DriverEnumAttribute("Carrier.Index", "Carrier", "Carrier", new Dictionary<long, string> { { 0, "0" }, { 1, "1" } }, 0);
            return RepeatedAttributesCollectionFactory.CreateRepeatedAttributesCollection(new CarrierCount(), index, (parent, number) =>
                RepeatedAttributeGroupFactory.CreateRepeatedAttributeGroup(new List<IDriverAttribute> { new DriverDoubleAttribute($"Carrier{number}.Frequency", "Frequency", "Carrier", Units.Hertz, 1e6, 6e9, 1e9) }, new List<IRepeatedAttributesCollection>()));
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
        /// The driver layer's count of carriers, from one to four.
        /// </summary>
        private sealed class CarrierCount : IntegerCoercibleAttribute, IDriverAttribute
        {
            public CarrierCount()
                : base(AttributeAccessBehavior.AlwaysReadWrite, UpdateBehavior.Default, new HelpSource(), 1, 4, 2, 1, null)
            {
                this.Tag = "Carrier.Count";
            }

            public string Grouping => "Carrier";

            public bool IsAuthored => true;

            dynamic INI.IDriverAttribute.CurrentValue => this.CurrentValue;

            public void Configure(INI.IDriverOperations driverOperations) { }

            public void Query(INI.IDriverOperations driverOperations) { }

            public void Query(INI.IDriverOperations driverOperations, string selector) { }

            public void QueryUnvalidated(INI.IDriverOperations driverOperations) { }

            public void QueryAuthorship(IDriverOperations driverOperations) { }

            public IEnumerable<IDriverAttribute> GetAttributesCausingVisibilityChange(IEnumerable<IDriverAttribute> attributes) => Enumerable.Empty<IDriverAttribute>();

            public void CheckForConfigure(IEnumerable<IDriverAttribute> attributes, IEnumerable<IDriverAttribute> changedAttributes, INI.IDeviceCapabilities deviceCapabilities, INI.IDriverOperations driverOperations) { }

            public void CheckState(IEnumerable<IDriverAttribute> attributes, INI.IDeviceCapabilities deviceCapabilities) { }

            public void ResetAttribute() => this.ResetValueToDefault();
        }
    }
}
