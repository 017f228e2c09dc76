using System.Collections.Generic;
using NationalInstruments.Controls.Primitives;
using System.Windows;
using NationalInstruments.Controls;
using NationalInstruments.InstrumentFramework.RF;
using System.Windows.Controls;
using NationalInstruments.InstrumentFramework.RFSigAn.Converters;
using NS = NationalInstruments.Shell;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Interface between the measurement object and the view model objects.
    /// It hides calls into the driver session and measurement classes.
    /// </summary>
    internal interface IAnalogPowerTrace : IBasePowerWaveformTrace
    {
        /// <summary>
        /// A single power waveform together with the Y-axis details used to display it.
        /// </summary>
        AnalogWaveform<float> AnalogWaveform { get; }

        /// <summary>
        /// Y-axis details for the power waveform.
        /// </summary>
        IYAxisInformation YAxisInformation { get; }
    }

    /// <summary>
    /// Several analog waveforms shown in one trace, drawn with the given PlotType.
    /// </summary>
    internal interface IAnalogWaveformArrayTrace : IBaseAnalogWaveformTrace
    {
        /// <summary>
        /// One analog waveform for each plot.
        /// </summary>
        AnalogWaveform<float>[] AnalogWaveforms { get; }
        IXAxisInformation XAxisInformation { get; }
        IYAxisInformation YAxisInformation { get; }
        PlotType PlotType { get; }
    }

    /// <summary>
    /// AM-PM trace whose units are read from an attribute, so the Y-axis units can change at run
    /// time.
    /// </summary>
    internal interface IAMPMAnalogWaveformTrace : IBaseAnalogWaveformTrace
    {
        /// <summary>
        /// Text for the Y-axis label.
        /// </summary>
        string YAxisLabel { get; }
        AnalogWaveform<float> AnalogWaveform { get; }
        IStringAttribute UnitsAttribute { get; }
    }

    /// <summary>
    /// AM-PM trace backed by point waveforms, which GetTraceData returns.
    /// </summary>
    internal interface IAMPMPointWaveformsTrace : ITrace
    {
        /// <summary>
        /// Text for the Y-axis label.
        /// </summary>
        string YAxisLabel { get; }
        /// <summary>
        /// Returns the point waveforms to plot.
        /// </summary>
        IEnumerable<PointWaveform> GetTraceData();
    }

    /// <summary>
    /// Exposes AM-PM waveforms after processing.
    /// </summary>
    internal interface IAMPMProcessedAnalogWaveformTrace : IBaseAnalogWaveformTrace
    {
        /// <summary>
        /// The waveforms after processing.
        /// </summary>
        AnalogWaveform<float>[] ProcessedWaveforms { get; }
    }

    /// <summary>
    /// A harmonics trace holding one analog waveform per entry.
    /// </summary>
    internal interface IHarmTrace : IBaseAnalogWaveformTrace
    {
        /// <summary>
        /// The harmonic waveforms.
        /// </summary>
        AnalogWaveform<float>[] AnalogWaveforms { get; }
    }

    /// <summary>
    /// EVM trace made of point waveforms, with a default Y-axis minimum given in dB.
    /// </summary>
    internal interface IEVMPointWaveformsTrace : ITrace
    {
        /// <summary>
        /// X-axis label.
        /// </summary>
        string XAxisLabel { get; }

        /// <summary>
        /// Y-axis units.
        /// </summary>
        IStringAttribute YAxisUnitsAttribute { get; }

        /// <summary>
        /// Default minimum value for the Y-axis of this trace in dB.
        /// </summary>
        double DefaultYAxisMinimumInDb { get; }

        /// <summary>
        /// Returns the point waveforms to plot.
        /// </summary>
        IEnumerable<PointWaveform> GetTraceData();
    }
}
