/*
 * Hardware channel for the signal analyzer that holds a source attribute and self-calibration
 * settings and fills in the base channel's hooks. The first constructor builds these from the
 * construction parameters. The copy constructor takes them from another channel through their
 * Duplicate methods. At configure time only the self-cal settings go to the driver, using the
 * current source and the driver attributes reported as changed. The self-cal settings are also the
 * only contributors to the synchronized attributes.
 */
#nullable disable annotations

using System;
using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Semiconductor.Specifications;
using NationalInstruments.InstrumentFramework.RF;
using NationalInstruments.InstrumentFramework.RF.Calibration;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Represents channel configuration information.
    /// </summary>
    internal sealed class Channel : HardwareChannel<IDriverOperations, IDeviceCapabilities> 
    {
        #region Constructors

        public Channel(
            HardwareChannelConstructorParameters<IDeviceCapabilities> parameters) : base(parameters)
        {
            // The source attribute is assigned here, before UpdateSourceAttribute runs. It uses
            // the WhenObserved update behavior.
            Source = CreateSourceAttribute(parameters.Source, UpdateBehavior.WhenObserved);
            UpdateSourceAttribute();
            PinSiteConfiguration = new NoopPinSiteConfiguration();
            SelfCalConfiguration = new RF.Calibration.SelfCalConfiguration(parameters.Capabilities.SelfCalCapabilities);
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Channel" /> class to use with duplicate function.
        /// </summary>
        public Channel(Channel clone, IChannelCollection channelCollection) : base(clone, channelCollection)
        {
            // Each member comes from the clone's own Duplicate call instead of reusing the clone's
            // reference.
            Source = clone.Source.Duplicate();
            PinSiteConfiguration = clone.PinSiteConfiguration.Duplicate();
            SelfCalConfiguration = clone.SelfCalConfiguration.Duplicate();
        }

        #endregion
        
        #region Public methods

        /// <summary>
        /// Duplication goes through the copy constructor, so the new channel joins the given
        /// collection instead of the original one.
        /// </summary>
        public override IChannel Duplicate(IChannelCollection channelCollection)
            => new Channel(this, channelCollection);

        /// <summary>
        /// This channel type never claims a pin-map connection: every connection gives false.
        /// </summary>
        public override bool MatchesPinMapConnection(IConnection connection) => false;
        
        #endregion
        
        #region Internal methods
        
        protected override IEnumerable<string> GetSupportedSources() => DeviceCapabilities.Sources;

        protected override void OnDiscoveredChannelsChanged() { }
        
        protected override void ConfigureChannel(
            IDriverOperations driverOperations,
            SourceSearchNotificationHandler handler,
            IUpdateInformation updateInformation, 
            SessionType preferredSessionType)
        {
            // Of the update information, only the changed driver attributes are used, and the
            // handler and session type are not read.
            IReadOnlyCollection<IAttribute> changedDriverAttributes = updateInformation.ChangedDriverAttributes;

            SelfCalConfiguration.Configure(driverOperations, Source.CurrentValue, changedDriverAttributes);
        }

        protected override IEnumerable<IAttribute> CollectSynchronizedHardwareChannelAttributes() 
            => SelfCalConfiguration.CollectSynchronizedAttributes();
        
        protected override void ExchangeHardwareChannelConfiguration(IConfigurationLexicon lexicon, Newtonsoft.Json.Linq.JContainer container, bool export)
        {
            ConfigurationLexicon configurationLexicon = (ConfigurationLexicon)lexicon;
        }
        
        #endregion

        #region Protected properties

        /// <summary>
        /// A source is considered when it is not in ActiveSources or when it equals the current
        /// source. With current "A" and active {"A","B"}, "A" and "C" pass and "B" is skipped.
        /// </summary>
        protected override Predicate<string> ShouldConsiderSource => (string source) =>
            ActiveSources.Contains(
                source) == false || Source.CurrentValue.Equals(
                source);

        protected override bool PreventRenamesWhenPidsAreDifferent => true;

        protected override bool UpdateSourceDropDownOnForceRename => false;

        protected override bool AllowAutomaticSourceSwitchWhenSourceUnsupported => true;
        
        /// <inheritdoc/>
        public override IEnumAttribute<string> Source { get; protected set; }

        /// <inheritdoc/>
        public override IEnumAttribute<string> ActiveFunction { get; protected set; }
        
        #endregion

        /// <inheritdoc/>
        public ISelfCalConfiguration SelfCalConfiguration { get; }

        /// <inheritdoc/>
        public override IEnumerable<IAttribute> GetChannelAttributesCausingLayoutChange() => Enumerable.Empty<IAttribute>();
    }
}
