using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Runs single-shot execution and step-by-step debug acquisition, and keeps driver
    /// configuration in step with the instrument memento.
    /// </summary>
    internal interface IDebugModeStrategy
    {
        /// <summary>
        /// Synchronous wait waiting for execute to complete
        /// </summary>
        /// <value></value>
        bool WaitingOnExecute { get; }

        /// <summary>
        /// Determines whether the call to Execute should stop and return.
        /// </summary>
        /// <param name="runMode">The current execution mode.</param>
        /// <return>Indicates whether or not the call to Execute should stop and return.</return>
        bool ShouldStop(RunMode runMode);

        /// <summary>
        /// Execute acquisition in single-shot or in debug
        /// </summary>
        /// <param name="instrumentMemento">Updated settings includes latest Attribute values, see IInstrumentMemento in Common\DriverInterfaces.cs</param>
        /// <param name="executeStatusObserver">Provides ability to change execute status</param>
        void Execute(IInstrumentMemento instrumentMemento, IExecuteStatusObserver executeStatusObserver);

        /// <summary>
        /// StandardUpdateMode attribute queries from driver, see Common\Attributes.cs for StandardUpdateMode attribute definitions
        /// </summary>
        void QueryConfiguration(IInstrumentMemento instrumentMemento);


        /// <summary>
        /// Queries the configuration without validating it first.
        /// </summary>
        void QueryUnvalidatedConfiguration(IInstrumentMemento instrumentMemento);

        /// <summary>
        /// Update StandardUpdateMode attributes in driver
        /// </summary>
        /// <param name="instrumentMemento">Updated settings includes latest Attribute values, see IInstrumentMemento in Common\DriverInterfaces.cs</param>
        /// <param name="updateInformation">Contains dirty attribute information, see IUpdateInformation in Common\DriverInterfaces.cs</param>
        /// <param name="preferredSessionType">The session type that the driver should use to update the dirty attributes.</param>
        void UpdateConfiguration(IInstrumentMemento instrumentMemento, IUpdateInformation updateInformation, SessionType preferredSessionType);

        /// <summary>
        /// Writes only the attributes that changed to the driver straight away.
        /// </summary>
        void UpdateImmediateAttributes(IInstrumentMemento instrumentMemento, IEnumerable<NationalInstruments.InstrumentFramework.IAttribute> changedAttributes);

        /// <summary>
        /// Writes ImmediateSettable attributes to driver to change instrument monitor mode
        /// </summary>
        /// <param name="instrumentMemento">Updated settings includes latest Attribute values, see IInstrumentMemento in Common\DriverInterfaces.cs</param>
        void ChangeInstrumentMonitorMode(IInstrumentMemento instrumentMemento);

        /// <summary>
        /// Populate a driver session with the state of an IConfigurationGeneration serialization.
        /// </summary>
        /// <param name="filePath">The path of the generation to import.</param>
        /// <param name="instrumentMemento">Updated settings includes latest Attribute values, see IInstrumentMemento in Common\DriverInterfaces.cs</param>
        void ImportGenerationConfiguration(string filePath, IInstrumentMemento instrumentMemento);

        /// <summary>
        /// Populate a driver session with the state of a project.
        /// </summary>
        /// <param name="filePath">The path of the measurement file to import.</param>
        /// <param name="instrumentMemento">Updated settings includes latest Attribute values, see IInstrumentMemento in Common\DriverInterfaces.cs</param>
        void ImportConfigurationFile(string filePath, IInstrumentMemento instrumentMemento);

        /// <summary>
        /// For Debug mode, start acquisition
        /// </summary>
        /// <param name="instrumentMemento">Updated settings includes latest Attribute values, see IInstrumentMemento in Common\DriverInterfaces.cs</param>
        /// <param name="executeStatusObserver">Provides ability to change execute status</param>
        void Start(IInstrumentMemento instrumentMemento, IExecuteStatusObserver executeStatusObserver);

        /// <summary>
        /// For Debug mode, stop acquisition
        /// </summary>
        /// <param name="instrumentMemento">Updated settings includes latest Attribute values, see IInstrumentMemento in Common\DriverInterfaces.cs</param>
        /// <param name="executeStatusObserver">Provides ability to change execute status</param>
        void Stop(IInstrumentMemento instrumentMemento, IExecuteStatusObserver executeStatusObserver);

        /// <summary>
        /// Cancel execute or debug
        /// </summary>
        /// <param name="executeStatusObserver">Provides ability to change execute status</param>
        void Cancel(IExecuteStatusObserver executeStatusObserver);

        /// <summary>
        /// Load all to driver
        /// </summary>
        /// <param name="filePath">Specifies where the files will be loaded from disk.</param>
        /// <param name="instrumentMemento">Updated settings includes latest Attribute values, see IInstrumentMemento in Common\DriverInterfaces.cs</param>
        void LoadAllForRevert(string filePath, IInstrumentMemento instrumentMemento);

        /// <summary>
        /// Save all from driver
        /// </summary>
        /// <param name="filePath">Specifies where the cached data will be saved to disk. </param>
        void SaveAllForRevert(string filePath);
    }
}
