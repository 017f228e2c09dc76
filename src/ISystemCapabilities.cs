/*
 * Lists, as read-only flags, which configurable features the system supports, covering LO settings
 * and export, preamp and preselector, FFT and spectrum options, noise compensation, thermal
 * correction and path selection.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// Interface to describe the system capabilities.
    /// </summary>
    public interface ISystemCapabilities
    {
        /// <summary>
        /// Every flag is get-only, so a caller can test a feature before showing or setting it but
        /// cannot change what is reported.
        /// </summary>
        bool LOExportEnabledSupported { get; }
        bool LO2ExportEnabledSupported { get; }
        bool LOTemperatureSupported { get; }
        bool PreampEnabledSupported { get; }
        bool ChannelCouplingSupported { get; }
        bool TuningSpeedSupported { get; }
        bool PreselectorEnabledSupported { get; }
        bool LOLeakageAvoidanceEnabledSupported { get; }
        bool OSPDelayEnabledSupported { get; }
        bool FFTWidthSupported { get; }
        bool CleanerSpectrumSupported { get; }
        bool LOInjectionSideSupported { get; }
        bool LOVCOFrequencyStepSizeSupported { get; }
        bool AutomaticSGSASharedLOSupported { get; }
        bool LOSourceSupported { get; }
        bool SubspanOverlapSupported { get; }
        bool SpectralNoiseCompensationSupported { get; }
        bool EvmNoiseCompensationSupported { get; }
        bool SharedLOConnectionSupported { get; }
        bool LOFrequencySupported { get; }
        /// <summary>
        /// The interface ties no flag to another, so RepeatedLOSupported, LOSourceSupported and
        /// LOFrequencySupported each have to be checked on their own.
        /// </summary>
        bool RepeatedLOSupported { get; }
        bool OptimizePathForSignalBandwidthSupported { get; }
        bool LOInPowerSupported { get; }
        bool LOOutPowerSupported { get; }
        bool LOPLLFractionalModeSupported { get; }
        bool ThermalCorrectionHeadroomRangeSupported { get; }
        bool LOFrequencyStepSizeSupported { get; }
        bool RFHighPassFilteringSupported { get; }
        bool TemperatureReadIntervalSupported { get; }
        bool ThermalCorrectionTemperatureResolutionSupported { get; }
        bool DownconverterCenterFrequencySupported { get; }

        bool SpectrumAnalysisInputSupported { get; }

        bool RfsgNoiseSourceTypeSupported { get; }
        bool SelectedPathSupported { get; }
    }
}
