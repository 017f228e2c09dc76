// The host's part of the start: creates the plug-in's instrument with the driver layer's stand-in, configures its
// mode, runs one acquisition, prints the results and captures them as CSV into the folder given on the command line.
using System.Globalization;
using System.Runtime.ExceptionServices;
using NationalInstruments.Composition;
using NationalInstruments.Core;
using NationalInstruments.InstrumentFramework;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.Document.SourceModel;
using NationalInstruments.InstrumentFramework.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn.Driver;

if (args.Length < 1)
{
    Console.Error.WriteLine("usage: RFSigAn.Example <capture folder> [centre frequency in Hz]");
    return 1;
}

var captureFolder = Path.GetFullPath(args[0]);
var centerFrequency = args.Length > 1 ? double.Parse(args[1], CultureInfo.InvariantCulture) : 2.4e9;
var host = new ExampleHost();

// The host hands the plug-in a driver factory, this machine's device server and the devices it knows.
var parameters = new InstrumentConstructorParameters(new DriverFactory(), new GrpcDeviceServerIdentifier("localhost"), new DeviceManager("Analyzer1"));
var instrument = new InstrumentFactory().CreateInstrument(parameters);
instrument.NotificationCollection.AddObserver(host);
instrument.Initialize();

// The memento came up with the device's default mode; its settings are found by their tags.
var memento = (BaseInstrumentMemento)instrument.Memento;
IAttribute Find(string tag) => memento.AttributeSources.SelectMany(source => source.CollectSynchronizedAttributes()).First(attribute => attribute.Tag == tag);
double Value(string tag) => ((DoubleAttribute)Find(tag)).CurrentValue;
foreach (var (tag, value) in new (string, object)[] { (SpecAn.CenterFrequency, centerFrequency), (SpecAn.Span, 20e6), (SpecAn.ReferenceLevel, -10.0) })
{
    instrument.UpdateHardwareWithAction(Find(tag).CreateUpdateAction(value, null));
}

Console.WriteLine($"Mode {SpecAn.ModeName}: centre frequency {Value(SpecAn.CenterFrequency)} Hz, span {Value(SpecAn.Span)} Hz, reference level {Value(SpecAn.ReferenceLevel)} dBm");

// One acquisition: start, one poll of the acquisition cycle, stop.
instrument.StartInstrument();
instrument.Poll();
instrument.StopInstrument();

var spectrum = ((DriverSpectrumAttribute)Find(SpecAn.SpectrumTrace)).CurrentValue;
Console.WriteLine($"Spectrum: {spectrum.SampleCount} points from {spectrum.StartFrequency} Hz every {spectrum.FrequencyIncrement} Hz");
Console.WriteLine($"Spectrum peak: {Value(SpecAn.PeakFrequency)} Hz at {Value(SpecAn.PeakPower):F2} {spectrum.UnitDescription}");
Console.WriteLine($"Power: average {Value(SpecAn.AveragePower):F2} dBm");

// Data capture as CSV into the folder given.
Directory.CreateDirectory(captureFolder);
var captureStart = DateTime.UtcNow;
var dataCapture = (ICustomDataCapture)instrument;
dataCapture.PerformCustomDataCaptureAsync(host, captureFolder, "Capture", DataCaptureFormat.CSV).GetAwaiter().GetResult();
Console.WriteLine(dataCapture.GetCustomDataCaptureNotificationPopupMessage(DataCaptureFormat.CSV));
foreach (var file in Directory.GetFiles(captureFolder).Where(file => File.GetLastWriteTimeUtc(file) >= captureStart).Order())
{
    Console.WriteLine($"  {file}");
}

instrument.Shutdown();
return 0;

/// <summary>
/// The host's services the instrument asks for: it runs background activities on the thread pool, and it stops at
/// the first error the instrument reports.
/// </summary>
internal sealed class ExampleHost : ICompositionHost, IScheduledActivityManager, IInstrumentNotificationCollectionObserver
{
    /// <summary>
    /// Returns this host as the service asked for, or null when it is not one.
    /// </summary>
    public T GetSharedExportedValue<T>() => this is T service ? service : default;

    /// <inheritdoc />
    public Task RunBackgroundActivityAsync(string name, Action activity) => Task.Run(activity);

    /// <summary>
    /// Stops the example with the instrument's error.
    /// </summary>
    public void OnError(IInstrumentNotificationCollection collection, Exception exception, string message) => ExceptionDispatchInfo.Throw(exception);

    /// <inheritdoc />
    public void OnUpdateNotifications(IInstrumentNotificationCollection collection, IReadOnlyCollection<INotification> allNotifications, IReadOnlyCollection<INotification> removedNotifications)
    {
    }

    /// <summary>
    /// Prints the notification.
    /// </summary>
    public void OnAddNotification(IInstrumentNotificationCollection collection, INotification notification, IReadOnlyCollection<INotification> allNotifications) => Console.WriteLine($"{notification.Title}: {notification.Description}");

    /// <summary>
    /// Prints the message.
    /// </summary>
    public void OnShowMessage(string title, string message) => Console.WriteLine($"{title}: {message}");
}
