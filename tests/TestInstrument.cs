using System.Runtime.ExceptionServices;
using NationalInstruments.InstrumentFramework.Converters;
using NationalInstruments.InstrumentFramework.RFSigAn.Driver;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Tests
{
    /// <summary>
    /// Creates the instrument the way the host does: the plug-in's factory with the driver stand-in, then the host's
    /// initialization. An error the instrument reports is thrown to the test.
    /// </summary>
    internal static class TestInstrument
    {
        /// <summary>
        /// Creates and initializes the instrument on a server of this machine with one analyzer, named
        /// <paramref name="deviceName"/>.
        /// </summary>
        public static Instrument Create(string deviceName = "Analyzer1")
        {
            var parameters = new InstrumentConstructorParameters(new DriverFactory(), new GrpcDeviceServerIdentifier("localhost"), new DeviceManager(deviceName));
            var instrument = (Instrument)new InstrumentFactory().CreateInstrument(parameters);
            instrument.NotificationCollection.AddObserver(new ErrorThrower());
            instrument.Initialize();
            return instrument;
        }

        /// <summary>
        /// Gets the attribute of the instrument's active mode with the tag.
        /// </summary>
        public static IAttribute Find(this Instrument instrument, string tag)
        {
            return instrument.Memento.ActiveMode.CollectSynchronizedAttributes().First(attribute => attribute.Tag == tag);
        }

        /// <summary>
        /// Sets the attribute with the tag to the value through the host's update.
        /// </summary>
        public static void Set(this Instrument instrument, string tag, object value)
        {
            instrument.UpdateHardwareWithAction(instrument.Find(tag).CreateUpdateAction(value, null));
        }

        private sealed class ErrorThrower : IInstrumentNotificationCollectionObserver
        {
            public void OnError(IInstrumentNotificationCollection collection, Exception exception, string message) => ExceptionDispatchInfo.Throw(exception);

            public void OnUpdateNotifications(IInstrumentNotificationCollection collection, IReadOnlyCollection<INotification> allNotifications, IReadOnlyCollection<INotification> removedNotifications)
            {
            }

            public void OnAddNotification(IInstrumentNotificationCollection collection, INotification notification, IReadOnlyCollection<INotification> allNotifications)
            {
            }

            public void OnShowMessage(string title, string message)
            {
            }
        }
    }
}
