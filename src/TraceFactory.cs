using NationalInstruments.InstrumentFramework.RFSigAn.Common;
using NationalInstruments.InstrumentFramework.RFSigAn.Converters;
using NationalInstruments.InstrumentFramework.RFSigAn.Internal;
using System;
using System.Collections.Generic;
using System.Linq;

using Strings = NationalInstruments.InstrumentFramework.RFSigAn.Resources.Strings;
using Axis = NationalInstruments.InstrumentFramework.Resources.Strings;
using NationalInstruments.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// A static factory that is publicly accessible and can create object instance of Traces
    /// Note: Create function can be overloaded
    /// </summary>
    public static class TraceFactory
    {
        /// <summary>
        /// Create a spectrum power trace. 
        /// </summary>
        /// <param name="spectrumAttribute"> the spectrum attribute </param>
        /// <param name="centerFrequencyAttribute"> the center frequency attribute </param>
        /// <param name="referenceLevelAttribute"> the reference level attribute </param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="powerUnitsAttribute"> the power units attribute </param>
        /// <param name="supportsMarker"> flag indicating whether the markers are allowed in the plane </param>
        /// <param name="markerCollection"> the active marker collection for the trace </param>
        /// <param name="associatedMarkerTrace"> the associated trace ID of the marker field that is associated with the particular trace field </param>
        /// <param name="label"> the label of the ITrace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreateSpectrumTrace(IDriverAttribute spectrumAttribute,
                                                 IDriverAttribute centerFrequencyAttribute,
                                                 IDriverAttribute referenceLevelAttribute,
                                                 IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                 IDriverAttribute powerUnitsAttribute,
                                                 bool supportsMarker,
                                                 IMarkerCollection markerCollection,
                                                 long associatedMarkerTrace,
                                                 string label,
                                                 string nameForConfigurationExchange)
        {
            return new SpectrumTrace(spectrumAttribute,
                                     centerFrequencyAttribute,
                                     referenceLevelAttribute,
                                     attributesDeterminingTraceAvailability,
                                     powerUnitsAttribute,
                                     supportsMarker,
                                     markerCollection,
                                     associatedMarkerTrace,
                                     label,
                                     nameForConfigurationExchange);
        }

        /// <summary>
        /// Create a channel power trace. 
        /// </summary>
        /// <param name="spectrumAttribute"> the spectrum attribute </param>
        /// <param name="centerFrequencyAttribute"> the center frequency attribute </param>
        /// <param name="referenceLevelAttribute"> the reference level attribute </param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="supportsMarker"> flag indicating whether the markers are allowed in the plane </param>
        /// <param name="markerCollection"> the active marker collection for the trace </param>
        /// <param name="associatedMarkerTrace"> the associated trace ID of the marker field that is associated with the particular trace field </param>
        /// <param name="label"> the label of the trace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreateChPTrace(IDriverAttribute spectrumAttribute,
                                            IDriverAttribute centerFrequencyAttribute,
                                            IDriverAttribute referenceLevelAttribute,
                                            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                            bool supportsMarker,
                                            IMarkerCollection markerCollection,
                                            long associatedMarkerTrace,
                                            string label,
                                            string nameForConfigurationExchange)
        {
            return new ChPTrace(spectrumAttribute,
                                centerFrequencyAttribute,
                                referenceLevelAttribute,
                                attributesDeterminingTraceAvailability,
                                supportsMarker,
                                markerCollection,
                                associatedMarkerTrace,
                                label,
                                nameForConfigurationExchange);
        }

        /// <summary>
        /// Create a PVT trace from an IRepeatedAttributeCollection. This method should be used when the data source is dynamic.
        /// </summary>
        /// <param name="pvtTraceRepeatedAttributesCollection"> the pvt trace data attributes </param>
        /// <param name="referenceLevelAttribute"> the reference level attribute </param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="label"> label of this graph field </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreatePvtTrace(IRepeatedAttributesCollection pvtTraceRepeatedAttributesCollection,
                                            IDriverAttribute referenceLevelAttribute,
                                            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                            string label,
                                            string nameForConfigurationExchange)
        {
            // The dynamic source is a repeated attribute collection. The overload below takes a
            // fixed set of attributes instead.
            return new PvtTrace(pvtTraceRepeatedAttributesCollection,
                                referenceLevelAttribute,
                                attributesDeterminingTraceAvailability,
                                label,
                                nameForConfigurationExchange);
        }
        /// <summary>
        /// Create a PVT trace from a non repeating attributes. This method should be used when the data source is static.
        /// </summary>
        /// <param name="pvtTraceAttribute"> the pvt trace data attribute </param>
        /// <param name="referenceLevelAttribute"> the reference level attribute </param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="label"> label of this graph field </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreatePvtTrace(IEnumerable<IDriverAttribute> pvtTraceAttribute,
                                            IDriverAttribute referenceLevelAttribute,
                                            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                            string label,
                                            string nameForConfigurationExchange)
        {
            // This is the static-source overload, taking a fixed set of attributes.
            return new PvtTrace(pvtTraceAttribute,
                                referenceLevelAttribute,
                                attributesDeterminingTraceAvailability,
                                label,
                                nameForConfigurationExchange);
        }

        /// <summary>
        /// Create a SEM trace. 
        /// </summary>
        /// <param name="semSpectrumAttribute"> the spectrum attribute </param>
        /// <param name="absoluteMaskSpectrumAttribute"> the absolute mask spectrum attribute </param>
        /// <param name="relativeMaskSpectrumAttribute"> the relative mask spectrum attribute </param>
        /// <param name="centerFrequencyAttribute"> the center frequency attribute </param>
        /// <param name="referenceLevelAttribute"> the reference level attribute </param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="powerUnitsAttribute"> the power units attribute </param>
        /// <param name="supportsMarker"> flag indicating whether the markers are allowed in the plane </param>
        /// <param name="markerCollection"> the active marker collection for the trace </param>
        /// <param name="associatedMarkerTrace"> the associated trace ID of the marker field that is associated with the particular trace field </param>
        /// <param name="label"> the label of the trace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreateSemTrace(IDriverAttribute semSpectrumAttribute,
                                            IDriverAttribute absoluteMaskSpectrumAttribute,
                                            IDriverAttribute relativeMaskSpectrumAttribute,
                                            IDriverAttribute centerFrequencyAttribute,
                                            IDriverAttribute referenceLevelAttribute,
                                            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                            IDriverAttribute powerUnitsAttribute,
                                            bool supportsMarker,
                                            IMarkerCollection markerCollection,
                                            long associatedMarkerTrace,
                                            string label,
                                            string nameForConfigurationExchange)
        {
            return new SemTrace(semSpectrumAttribute,
                                absoluteMaskSpectrumAttribute,
                                relativeMaskSpectrumAttribute,
                                centerFrequencyAttribute,
                                referenceLevelAttribute,
                                attributesDeterminingTraceAvailability,
                                powerUnitsAttribute,
                                supportsMarker,
                                markerCollection,
                                associatedMarkerTrace,
                                label,
                                nameForConfigurationExchange);
        }

        /// <summary>
        /// Create a SEM trace. 
        /// </summary>
        /// <param name="semSpectrumAttribute"> the spectrum attribute </param>
        /// <param name="absoluteMaskSpectrumAttribute"> the absolute mask spectrum attribute </param>
        /// <param name="centerFrequencyAttribute"> the center frequency attribute </param>
        /// <param name="referenceLevelAttribute"> the reference level attribute </param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="supportsMarker"> flag indicating whether the markers are allowed in the plane </param>
        /// <param name="markerCollection"> the active marker collection for the trace </param>
        /// <param name="associatedMarkerTrace"> the associated trace ID of the marker field that is associated with the particular trace field </param>
        /// <param name="label"> the label of the trace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreateSemTrace(IDriverAttribute semSpectrumAttribute,
                                            IDriverAttribute absoluteMaskSpectrumAttribute,
                                            IDriverAttribute centerFrequencyAttribute,
                                            IDriverAttribute referenceLevelAttribute,
                                            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                            bool supportsMarker,
                                            IMarkerCollection markerCollection,
                                            long associatedMarkerTrace,
                                            string label,
                                            string nameForConfigurationExchange)
        {
            // This overload has no relative mask and no power units attribute, and it picks the
            // matching SemTrace constructor.
            return new SemTrace(semSpectrumAttribute,
                                absoluteMaskSpectrumAttribute,
                                centerFrequencyAttribute,
                                referenceLevelAttribute,
                                attributesDeterminingTraceAvailability,
                                supportsMarker,
                                markerCollection,
                                associatedMarkerTrace,
                                label,
                                nameForConfigurationExchange);
        }

        /// <summary>
        /// Create an analog power trace with a dBm Y axis.
        /// </summary>
        /// <param name="analogWaveformAttribute"> the analog waveform attribute </param>
        /// <param name="referenceLevelAttribute"> the reference level attribute </param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="supportsMarker"> flag indicating whether the markers are allowed in the plane </param>
        /// <param name="markerCollection"> the active marker collection for the trace </param>
        /// <param name="associatedMarkerTrace"> the associated trace ID of the marker field that is associated with the particular trace field </param>
        /// <param name="label"> the label of the ITrace </param>
        /// <param name="traceName"> name of the trace provided by XML </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreateAnalogPowerTrace(IDriverAttribute analogWaveformAttribute,
                                                    IDriverAttribute referenceLevelAttribute,
                                                    IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                    bool supportsMarker,
                                                    IMarkerCollection markerCollection,
                                                    long associatedMarkerTrace,
                                                    string label,
                                                    string traceName,
                                                    string nameForConfigurationExchange)
        {
            // The Y axis is fixed to dBm with a default range of -120 to 0. Use
            // CreatePulseAmplitudeTrace when the units must follow the waveform.
            return new AnalogPowerTrace(analogWaveformAttribute,
                                        referenceLevelAttribute,
                                        attributesDeterminingTraceAvailability,
                                        supportsMarker,
                                        markerCollection,
                                        associatedMarkerTrace,
                                        label,
                                        traceName,
                                        AxisInformationFactory.CreateYAxisInformation("dBm", AxisType.Double, Units.Dbm, AxisValueFormatterFactory.CreateDbUnitsValuePresenter(), -120, 0),
                                        nameForConfigurationExchange);
        }

        /// <summary>
        /// Create an ACP trace. 
        /// </summary>
        /// <param name="spectrumAttribute"> the spectrum attribute </param>
        /// <param name="absolutePowerAttribute"> the absolute power attribute </param>
        /// <param name="centerFrequencyAttribute"> the center frequency attribute </param>
        /// <param name="referenceLevelAttribute"> the reference level attribute </param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="powerUnitsAttribute"> the power units attribute </param>
        /// <param name="supportsMarker"> flag indicating whether the markers are allowed in the plane </param>
        /// <param name="markerCollection"> the active marker collection for the trace </param>
        /// <param name="associatedMarkerTrace"> the associated trace ID of the marker field that is associated with the particular trace field </param>
        /// <param name="label"> the label of the trace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreateAcpTrace(IDriverAttribute spectrumAttribute,
                                            IDriverAttribute absolutePowerAttribute,
                                            IDriverAttribute centerFrequencyAttribute,
                                            IDriverAttribute referenceLevelAttribute,
                                            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                            IDriverAttribute powerUnitsAttribute,
                                            bool supportsMarker,
                                            IMarkerCollection markerCollection,
                                            long associatedMarkerTrace,
                                            string label,
                                            string nameForConfigurationExchange)
        {
            return new AcpTrace(spectrumAttribute,
                                absolutePowerAttribute,
                                centerFrequencyAttribute,
                                referenceLevelAttribute,
                                attributesDeterminingTraceAvailability,
                                powerUnitsAttribute,
                                supportsMarker,
                                markerCollection,
                                associatedMarkerTrace,
                                label,
                                nameForConfigurationExchange);
        }

        /// <summary>
        /// Create an ACP trace. 
        /// </summary>
        /// <param name="spectrumAttribute"> the spectrum attribute </param>
        /// <param name="absolutePowerAttribute"> the absolute power attribute </param>
        /// <param name="centerFrequencyAttribute"> the center frequency attribute </param>
        /// <param name="referenceLevelAttribute"> the reference level attribute </param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="supportsMarker"> flag indicating whether the markers are allowed in the plane </param>
        /// <param name="markerCollection"> the active marker collection for the trace </param>
        /// <param name="associatedMarkerTrace"> the associated trace ID of the marker field that is associated with the particular trace field </param>
        /// <param name="label"> the label of the trace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreateAcpTrace(IDriverAttribute spectrumAttribute,
                                            IDriverAttribute absolutePowerAttribute,
                                            IDriverAttribute centerFrequencyAttribute,
                                            IDriverAttribute referenceLevelAttribute,
                                            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                            bool supportsMarker,
                                            IMarkerCollection markerCollection,
                                            long associatedMarkerTrace,
                                            string label,
                                            string nameForConfigurationExchange)
        {
            // This overload has no power units attribute and picks the matching AcpTrace
            // constructor.
            return new AcpTrace(spectrumAttribute,
                                absolutePowerAttribute,
                                centerFrequencyAttribute,
                                referenceLevelAttribute,
                                attributesDeterminingTraceAvailability,
                                supportsMarker,
                                markerCollection,
                                associatedMarkerTrace,
                                label,
                                nameForConfigurationExchange);
        }

        /// <summary>
        /// Create a constellation trace. This trace is used when the data source is dynamic.
        /// </summary>
        /// <param name="constellationTraceRepeatedAttributesCollection"> the constellation trace data attributes </param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="label"> the label of the trace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreateConstellationTrace(IRepeatedAttributesCollection constellationTraceRepeatedAttributesCollection,
                                                      IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                      string label,
                                                      string nameForConfigurationExchange)
        {
            // The dynamic source is a repeated collection, so the trace reads whichever
            // repetitions exist.
            return new ConstellationTrace(constellationTraceRepeatedAttributesCollection,
                                          attributesDeterminingTraceAvailability,
                                          label,
                                          nameForConfigurationExchange);
        }

        /// <summary>
        /// Create a constellation trace. This trace is used when the data source is static.
        /// </summary>
        /// <param name="constellationTraceAttribute"> the constellation trace data attribute </param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="label"> the label of the trace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreateConstellationTrace(IDriverAttribute constellationTraceAttribute,
                                                      IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                      string label,
                                                      string nameForConfigurationExchange)
        {
            // The static source is a single attribute.
            return new ConstellationTrace(constellationTraceAttribute,
                                          attributesDeterminingTraceAvailability,
                                          label,
                                          nameForConfigurationExchange);
        }

        /// <summary>
        /// Create a mod acc trace. This trace is used when the data source is dynamic.
        /// </summary>
        /// <param name="modAccWaveformTraceRepeatedAttributesCollection"> the mod acc trace data attributes </param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="xAxisLabel"> the X axis label of this trace field </param>
        /// <param name="label"> the label of the trace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <param name="xAxisType"> the X axis type </param>
        /// <param name="plotType"> the plot type </param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreateModAccTrace(IRepeatedAttributesCollection modAccWaveformTraceRepeatedAttributesCollection,
                                               IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                               string xAxisLabel,
                                               string label,
                                               string nameForConfigurationExchange,
                                               AxisType xAxisType = AxisType.Integer,
                                               PlotType plotType = PlotType.LineAndPoint)
        {
            // The dynamic overload has no Y axis parameter, so its Y axis is whatever ModAccTrace
            // chooses for a repeated collection.
            return new ModAccTrace(modAccWaveformTraceRepeatedAttributesCollection,
                                   attributesDeterminingTraceAvailability,
                                   xAxisLabel,
                                   label,
                                   nameForConfigurationExchange,
                                   xAxisType,
                                   plotType);
        }

        /// <summary>
        /// Create a mod acc trace. This trace is used when the data source is static.
        /// </summary>
        /// <param name="waveformAttribute"> the waveform attribute </param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="xAxisLabel"> the X axis label of this trace field </param>
        /// <param name="label"> the label of the trace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <param name="xAxisType"> the X axis type </param>
        /// <param name="plotType"> the plot type </param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreateModAccTrace(IDriverAttribute waveformAttribute,
                                               IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                               string xAxisLabel,
                                               string label,
                                               string nameForConfigurationExchange,
                                               AxisType xAxisType = AxisType.Integer,
                                               PlotType plotType = PlotType.LineAndPoint)
        {
            // Passing null for the Y axis information selects the ModAccTrace overload that takes
            // IYAxisInformation. This makes the static-source trace behave like the overload below
            // when it is called with no Y axis.
            return new ModAccTrace(waveformAttribute,
                                   attributesDeterminingTraceAvailability,
                                   xAxisLabel,
                                   label,
                                   nameForConfigurationExchange,
                                   xAxisType,
                                   null,
                                   plotType);
        }

        /// <summary>
        /// Create a mod acc trace with the given Y axis information. This trace is used when the data source is static.
        /// </summary>
        /// <param name="waveformAttribute"> the waveform attribute </param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="xAxisLabel"> the X axis label of this trace field </param>
        /// <param name="label"> the label of the trace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <param name="xAxisType"> the X axis type </param>
        /// <param name="yAxisInformation"> the Y axis information </param>
        /// <param name="plotType"> the plot type </param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreateModAccTrace(IDriverAttribute waveformAttribute,
                                               IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                               string xAxisLabel,
                                               string label,
                                               string nameForConfigurationExchange,
                                               AxisType xAxisType,
                                               IYAxisInformation yAxisInformation,
                                               PlotType plotType = PlotType.LineAndPoint)
        {
            // Unlike the overload above, xAxisType has no default here. This keeps the call
            // unambiguous with the overload that omits yAxisInformation.
            return new ModAccTrace(waveformAttribute,
                                   attributesDeterminingTraceAvailability,
                                   xAxisLabel,
                                   label,
                                   nameForConfigurationExchange,
                                   xAxisType,
                                   yAxisInformation,
                                   plotType);
        }

        /// <summary>
        /// Create a VNA magnitude trace.
        /// </summary>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="label"> the label of the trace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <param name="plotManager"> the Plot Manager for the trace </param>
        /// <param name="yAxisLabelStrategy"> the strategy providing the Y axis label </param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreateVnaMagnitudeTrace(IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                     string label,
                                                     string nameForConfigurationExchange,
                                                     IPlotManager plotManager,
                                                     ILabelStrategy yAxisLabelStrategy)
        {
            // The Y value presenter re-reads the first leaf data attribute of plotManager every
            // time it formats a value. When that happens, the collection must hold at least one
            // leaf, and that leaf must be an Attribute<PointWaveform> whose CurrentValue is set.
            // Otherwise the cast or the member access throws.
            return new PointWaveformTrace(attributesDeterminingTraceAvailability,
                                          label,
                                          nameForConfigurationExchange,
                                          AxisInformationFactory.CreateXAxisInformation(Axis.Hz, AxisType.Double, Units.Frequency, AxisValueFormatterFactory.CreateSIValueFormatter()),
                                          AxisInformationFactory.CreateYAxisInformation(yAxisLabelStrategy,
                                                                                        AxisType.Double,
                                                                                        Units.Absolute,
                                                                                        new UnitLabelBasedValuePresenterStrategy(() => ((Attribute<PointWaveform>)plotManager.DataAttributesCollection.CollectFirstOrDefaultLeafNodeAttributes().FirstOrDefault()).CurrentValue.YAxisUnits.UnitsLabel),
                                                                                        -50,
                                                                                        50),
                                          PlotType.Line,
                                          plotManager);
        }

        /// <summary>
        /// Create a VNA phase trace.
        /// </summary>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="label"> the label of the trace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <param name="plotManager"> the Plot Manager for the trace </param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreateVnaPhaseTrace(IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                 string label,
                                                 string nameForConfigurationExchange,
                                                 IPlotManager plotManager)
        {
            // The phase is in degrees with a default range of -200 to 200. The X axis is frequency
            // in Hz with SI formatting, the same as the magnitude trace.
            return new PointWaveformTrace(attributesDeterminingTraceAvailability,
                                          label,
                                          nameForConfigurationExchange,
                                          AxisInformationFactory.CreateXAxisInformation(Axis.Hz, AxisType.Double, Units.Frequency, AxisValueFormatterFactory.CreateSIValueFormatter()),
                                          AxisInformationFactory.CreateYAxisInformation(Axis.DegreesLabel, AxisType.Double, Units.Degrees, AxisValueFormatterFactory.CreateDegreeUnitsValuePresenter(), -200, 200),
                                          PlotType.Line,
                                          plotManager);
        }

        /// <summary>
        /// Create a CDE trace. This trace is used when the data source is dynamic.
        /// </summary>
        /// <param name="cdeTraceRepeatedAttributesCollection"> the CDE trace data attributes </param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="xAxisLabel"> the X axis label of this trace field </param>
        /// <param name="label"> the label of the trace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreateCDETrace(IRepeatedAttributesCollection cdeTraceRepeatedAttributesCollection,
                                            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                            string xAxisLabel,
                                            string label,
                                            string nameForConfigurationExchange)
        {
            // The X axis is an integer index labelled by the caller, and the data is drawn as
            // bars. The static overload below builds the same axes, so keep the two in step.
            return new PointWaveformTrace(cdeTraceRepeatedAttributesCollection,
                                          attributesDeterminingTraceAvailability,
                                          label,
                                          nameForConfigurationExchange,
                                          AxisInformationFactory.CreateXAxisInformation(xAxisLabel, AxisType.Integer, Units.Absolute, new RealValueFormatter(1)),
                                          CreateCDEYAxisInformation(),
                                          PlotType.Bar);
        }

        /// <summary>
        /// Create a CDE trace. This trace is used when the data source is static.
        /// </summary>
        /// <param name="cdeTraceAttribute"> the CDE trace data attribute </param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="xAxisLabel"> the X axis label of this trace field </param>
        /// <param name="label"> the label of the trace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreateCDETrace(IDriverAttribute cdeTraceAttribute,
                                            IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                            string xAxisLabel,
                                            string label,
                                            string nameForConfigurationExchange)
        {
            // This matches the dynamic CDE overload except for the data source.
            return new PointWaveformTrace(cdeTraceAttribute,
                                          attributesDeterminingTraceAvailability,
                                          label,
                                          nameForConfigurationExchange,
                                          AxisInformationFactory.CreateXAxisInformation(xAxisLabel, AxisType.Integer, Units.Absolute, new RealValueFormatter(1)),
                                          CreateCDEYAxisInformation(),
                                          PlotType.Bar);
        }

        /// <summary>
        /// Create a spectral flatness trace. This trace is used when the data source is dynamic.
        /// </summary>
        /// <param name="spectralFlatnessTraceRepeatedAttributesCollection"> the spectral flatness trace data attributes </param>
        /// <param name="centerFrequencyAttribute"> the center frequency attribute </param>
        /// <param name="referenceLevelAttribute"> the reference level attribute </param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="label"> the label of the trace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreateSpectralFlatnessTrace(IRepeatedAttributesCollection spectralFlatnessTraceRepeatedAttributesCollection,
                                                         IDriverAttribute centerFrequencyAttribute,
                                                         IDriverAttribute referenceLevelAttribute,
                                                         IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                         string label,
                                                         string nameForConfigurationExchange)
        {
            // The dynamic overload takes no separate mask attributes. The static overload below
            // takes explicit upper and lower masks.
            return new SpectralFlatnessTrace(spectralFlatnessTraceRepeatedAttributesCollection,
                                             centerFrequencyAttribute,
                                             referenceLevelAttribute,
                                             attributesDeterminingTraceAvailability,
                                             label,
                                             nameForConfigurationExchange);
        }

        /// <summary>
        /// Create a spectral flatness trace. This trace is used when the data source is static.
        /// </summary>
        /// <param name="spectrumAttribute"> the spectrum attribute </param>
        /// <param name="upperMaskSpectrumAttribute"> the upper mask spectrum attribute </param>
        /// <param name="lowerMaskSpectrumAttribute"> the lower mask spectrum attribute </param>
        /// <param name="centerFrequencyAttribute"> the center frequency attribute </param>
        /// <param name="referenceLevelAttribute"> the reference level attribute </param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="label"> the label of the trace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreateSpectralFlatnessTrace(IDriverAttribute spectrumAttribute,
                                                         IDriverAttribute upperMaskSpectrumAttribute,
                                                         IDriverAttribute lowerMaskSpectrumAttribute,
                                                         IDriverAttribute centerFrequencyAttribute,
                                                         IDriverAttribute referenceLevelAttribute,
                                                         IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                         string label,
                                                         string nameForConfigurationExchange)
        {
            return new SpectralFlatnessTrace(spectrumAttribute,
                                             upperMaskSpectrumAttribute,
                                             lowerMaskSpectrumAttribute,
                                             centerFrequencyAttribute,
                                             referenceLevelAttribute,
                                             attributesDeterminingTraceAvailability,
                                             label,
                                             nameForConfigurationExchange);
        }

        /// <summary>
        /// An overload of the Create function
        /// Create an in-band emissions trace. This trace is used when the data source is dynamic.
        /// </summary>
        /// <param name="emissionsTraceRepeatedAttributesCollection">the emissions trace data attributes</param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="xAxisLabel"> the X axis label of this trace field </param>
        /// <param name="label"> the label of the trace</param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns>A new instance of ITrace</returns>
        public static ITrace CreateInBandEmissionsTrace(IRepeatedAttributesCollection emissionsTraceRepeatedAttributesCollection,
                                                         IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                         string xAxisLabel,
                                                         string label,
                                                         string nameForConfigurationExchange)
        {
            // Only the repeated collection is given, with no separate mask attribute.
            return new InBandEmissionsTrace(emissionsTraceRepeatedAttributesCollection,
                                            attributesDeterminingTraceAvailability,
                                            xAxisLabel,
                                            label,
                                            nameForConfigurationExchange);
        }

        /// <summary>
        /// Create an in-band emissions trace. This trace is used when the data source is static.
        /// </summary>
        /// <param name="analogWaveformAttribute">the emissions trace data attribute</param>
        /// <param name="emissionsMaskTraceAttribute">the emissions mask trace data attribute</param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="xAxisLabel">the X axis label of this trace field</param>
        /// <param name="label"> the label of the trace</param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns></returns>
        public static ITrace CreateInBandEmissionsTrace(IDriverAttribute analogWaveformAttribute,
                                                        IDriverAttribute emissionsMaskTraceAttribute,
                                                        IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                        string xAxisLabel,
                                                        string label,
                                                        string nameForConfigurationExchange)
        {
            // The data and the mask come from two separate attributes.
            return new InBandEmissionsTrace(analogWaveformAttribute,
                                            emissionsMaskTraceAttribute,
                                            attributesDeterminingTraceAvailability,
                                            xAxisLabel,
                                            label,
                                            nameForConfigurationExchange);
        }

        /// <summary>
        /// Create a subblock in-band emissions trace. This trace is used when the analog waveform gets data from the NI-RFmx driver. 
        /// Trace sweeps through the carriers in an emissions trace attribute and plots both analog and mask trace related to each carrier one after the other.        
        /// </summary>
        /// <param name="emissionsTracesAttribute">An array containing emissions traces related to the carriers configured in a subblock.</param>
        /// <param name="emissionsMaskTracesAttribute">An array containg mask traces related to the carriers configured in a subblock.</param>
        /// <param name="attributesDeterminingTraceAvailability">The attributes that determine the availability of the trace. One or more attributes can be used for deciding the availability (in graph) of the trace</param>
        /// <param name="label">Label of the trace</param>
        /// <param name="nameForConfigurationExchange">Name used when the profile is exported in xml format.</param>
        /// <returns>Instance of the trace</returns>
        public static ITrace CreateSubblockInBandEmissionsTrace(IDriverAttribute emissionsTracesAttribute,
                                                                IDriverAttribute emissionsMaskTracesAttribute,
                                                                IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                                string label,
                                                                string nameForConfigurationExchange)
        {
            // The carriers come from array attributes. The two arrays must describe the same
            // carriers in the same order, because the trace pairs them carrier by carrier.
            return new SubblockInBandEmissionsTrace(emissionsTracesAttribute,
                                                    emissionsMaskTracesAttribute,
                                                    attributesDeterminingTraceAvailability,
                                                    label,
                                                    nameForConfigurationExchange);
        }

        /// <summary>
        /// Create a subblock in-band emissions trace. This trace is used when the data is read from driver instead of NI-RFmx driver.
        /// Trace sweeps through each carrier one after the other and plots the emissions trace  from driver.           
        /// </summary>
        /// <param name="subblockEmissionsTraceRepeatedAttributesCollection">Collection of driver attributes that gives all the carrier settings and emissions traces.</param>
        /// <param name="attributesDeterminingTraceAvailability">The attributes that determine the availability of the trace. One or more attributes can be used for deciding the availability (in graph) of the trace</param>
        /// <param name="label">Label of the trace</param>
        /// <param name="nameForConfigurationExchange">Name used when the profile is exported in xml format.</param>
        /// <returns>Instance of the trace</returns>
        public static ITrace CreateSubblockInBandEmissionsTrace(IRepeatedAttributesCollection subblockEmissionsTraceRepeatedAttributesCollection,
                                                                IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                                string label,
                                                                string nameForConfigurationExchange)
        {
            // Carrier settings and traces both come from the repeated collection.
            return new SubblockInBandEmissionsTrace(subblockEmissionsTraceRepeatedAttributesCollection,
                                                    attributesDeterminingTraceAvailability,
                                                    label,
                                                    nameForConfigurationExchange);
        }

        /// <summary>
        /// Create a CCDF trace. 
        /// </summary>
        /// <param name="probabilitiesAnalogWaveformAttribute"> the probabilities analog waveform attribute </param>
        /// <param name="gaussianProbabilitiesAnalogWaveformAttribute"> the gaussian probabilities analog waveform attribute </param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace. </param>
        /// <param name="supportsMarker"> flag indicating whether the markers are allowed in the plane </param>
        /// <param name="markerCollection"> the active marker collection for the trace </param>
        /// <param name="associatedMarkerTrace"> the associated trace ID of the marker field that is associated with the particular trace field </param>
        /// <param name="label"> the label of the ITrace </param>        
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreateCCDFTrace(IDriverAttribute probabilitiesAnalogWaveformAttribute,
                                             IDriverAttribute gaussianProbabilitiesAnalogWaveformAttribute,
                                             IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                             bool supportsMarker,
                                             IMarkerCollection markerCollection,
                                             long associatedMarkerTrace,
                                             string label,
                                             string nameForConfigurationExchange)
        {
            // The measured and Gaussian reference probabilities are passed as separate attributes
            // to one trace.
            return new CCDFTrace(probabilitiesAnalogWaveformAttribute,
                                 gaussianProbabilitiesAnalogWaveformAttribute,
                                 attributesDeterminingTraceAvailability,
                                 supportsMarker,
                                 markerCollection,
                                 associatedMarkerTrace,
                                 label,
                                 nameForConfigurationExchange);
        }

        /// <summary>
        /// Create a spectrum power trace. 
        /// </summary>
        /// <param name="analogWaveformAttribute"> the spectrum analog waveform attribute </param>
        /// <param name="referenceLevelAttribute"> the reference level attribute </param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="powerUnitsAttribute"> the power units attribute </param>
        /// <param name="supportsMarker"> flag indicating whether the markers are allowed in the plane </param>
        /// <param name="markerCollection"> the active marker collection for the trace </param>
        /// <param name="associatedMarkerTrace"> the associated trace ID of the marker field that is associated with the particular trace field </param>
        /// <param name="label"> the label of the ITrace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreateSpectrumPowerTrace(IDriverAttribute analogWaveformAttribute,
                                                      IDriverAttribute referenceLevelAttribute,
                                                      IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                      IDriverAttribute powerUnitsAttribute,
                                                      bool supportsMarker,
                                                      IMarkerCollection markerCollection,
                                                      long associatedMarkerTrace,
                                                      string label,
                                                      string nameForConfigurationExchange)
        {
            return new SpectrumPowerTrace(analogWaveformAttribute,
                                          referenceLevelAttribute,
                                          attributesDeterminingTraceAvailability,
                                          powerUnitsAttribute,
                                          supportsMarker,
                                          markerCollection,
                                          associatedMarkerTrace,
                                          label,
                                          nameForConfigurationExchange);
        }

        /// <summary>
        /// This API allows the creation of an I Q Vs Time Trace with a provided implementation of IIQVsTimeTraceStrategy.
        /// In this API, the trace data is specified as a repeated attributes collection.
        /// </summary>
        /// <param name="traceRepeatedAttributesCollection">An IRepeatedAttributesCollection that contains the trace data attributes.</param>
        /// <param name="attributesDeterminingTraceAvailability">A list of attributes that determine trace visibility restrictions.</param>
        /// <param name="label">A string that specifies the trace's title that appears on the UI.</param>
        /// <param name="nameForConfigurationExchange">A string used when the profile is exported.</param>
        /// <returns>An instance of ITrace.</returns>
        public static ITrace CreateIQVsTimeTrace(IRepeatedAttributesCollection traceRepeatedAttributesCollection,
                                                 IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                 string label,
                                                 string nameForConfigurationExchange)
        {
            // Each trace gets its own new strategy instance, so strategy state is never shared
            // between traces. The strategy type alone decides whether I, Q or both are drawn.
            return new IQVsTimeTrace(attributesDeterminingTraceAvailability,
                                     label,
                                     nameForConfigurationExchange,
                                     traceRepeatedAttributesCollection,
                                     new IQVsTimeTraceStrategy());
        }

        /// <summary>
        /// This API creates an I Vs Time Trace with a provided implementation of IIQVsTimeTraceStrategy. 
        /// In this API, the trace data is specified as a repeated attributes collection.
        /// </summary>
        /// <param name="traceRepeatedAttributesCollection">An IRepeatedAttributesCollection that contains the trace data attributes.</param>
        /// <param name="attributesDeterminingTraceAvailability">A list of attributes that determine trace visibility restrictions.</param>
        /// <param name="label">A string that specifies the trace's title that appears on the UI.</param>
        /// <param name="nameForConfigurationExchange">A string used when the profile is exported.</param>
        /// <returns>An instance of ITrace.</returns>
        public static ITrace CreateIVsTimeTrace(IRepeatedAttributesCollection traceRepeatedAttributesCollection,
                                                IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                string label,
                                                string nameForConfigurationExchange)
        {
            // This is the same trace type as the I/Q overload, with only the strategy changed.
            return new IQVsTimeTrace(attributesDeterminingTraceAvailability,
                                     label,
                                     nameForConfigurationExchange,
                                     traceRepeatedAttributesCollection,
                                     new IVsTimeTraceStrategy());
        }

        /// <summary>
        /// This API creates a Q Vs Time Trace with a provided implementation of IIQVsTimeTraceStrategy.
        /// In this API, the trace data is specified as a repeated attributes collection.
        /// </summary>
        /// <param name="traceRepeatedAttributesCollection">A IRepeatedAttributesCollection that contains the trace data attributes.</param>
        /// <param name="attributesDeterminingTraceAvailability">A list of attributes that determine trace visibility restrictions.</param>
        /// <param name="label">A string that specifies the trace's title that appears on the UI.</param>
        /// <param name="nameForConfigurationExchange">A string used when the profile is exported.</param>
        /// <returns>An instance of ITrace.</returns>
        public static ITrace CreateQVsTimeTrace(IRepeatedAttributesCollection traceRepeatedAttributesCollection,
                                                IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                string label,
                                                string nameForConfigurationExchange)
        {
            // This is the same trace type as the I/Q overload, with only the strategy changed.
            return new IQVsTimeTrace(attributesDeterminingTraceAvailability,
                                     label,
                                     nameForConfigurationExchange,
                                     traceRepeatedAttributesCollection,
                                     new QVsTimeTraceStrategy());
        }

        /// <summary>
        /// This API allows the creation of an I Q Vs Time Trace with a provided implementation of IIQVsTimeTraceStrategy.
        /// In this API, the trace data is specified as an IEnumerable of attributes.
        /// </summary>
        /// <param name="traceDataAttributes">An IEnumerable that contains the trace data attributes.</param>
        /// <param name="attributesDeterminingTraceAvailability">A list of attributes that determine trace visibility restrictions.</param>
        /// <param name="label">A string that specifies the trace's title that appears on the UI.</param>
        /// <param name="nameForConfigurationExchange">A string used when the profile is exported.</param>
        /// <returns>An instance of ITrace.</returns>
        public static ITrace CreateIQVsTimeTrace(IEnumerable<IDriverAttribute> traceDataAttributes,
                                                 IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                 string label,
                                                 string nameForConfigurationExchange)
        {
            // This is the static-source counterpart of the repeated-collection overload, using the
            // same strategy.
            return new IQVsTimeTrace(attributesDeterminingTraceAvailability,
                                     label,
                                     nameForConfigurationExchange,
                                     traceDataAttributes,
                                     new IQVsTimeTraceStrategy());
        }

        /// <summary>
        /// This API creates an I Vs Time Trace with a provided implementation of IIQVsTimeTraceStrategy.
        /// In this API, the trace data is specified as an IEnumerable of attributes.
        /// </summary>
        /// <param name="traceDataAttributes">An IEnumerable that contains the trace data attributes.</param>
        /// <param name="attributesDeterminingTraceAvailability">A list of attributes that determine trace visibility restrictions.</param>
        /// <param name="label">A string that specifies the trace's title that appears on the UI.</param>
        /// <param name="nameForConfigurationExchange">A string used when the profile is exported.</param>
        /// <returns>An instance of ITrace.</returns>
        public static ITrace CreateIVsTimeTrace(IEnumerable<IDriverAttribute> traceDataAttributes,
                                                IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                string label,
                                                string nameForConfigurationExchange)
        {
            // This is the static-source counterpart of the repeated-collection I-versus-time
            // overload.
            return new IQVsTimeTrace(attributesDeterminingTraceAvailability,
                                     label,
                                     nameForConfigurationExchange,
                                     traceDataAttributes,
                                     new IVsTimeTraceStrategy());
        }

        /// <summary>
        /// This API creates a Q Vs Time Trace with a provided implementation of IIQVsTimeTraceStrategy.
        /// In this API, the trace data is specified as an IEnumerable of attributes.
        /// </summary>
        /// <param name="traceDataAttributes">An IEnumerable that contains the trace data attributes.</param>
        /// <param name="attributesDeterminingTraceAvailability">A list of attributes that determine trace visibility restrictions.</param>
        /// <param name="label">A string that specifies the trace's title that appears on the UI.</param>
        /// <param name="nameForConfigurationExchange">A string used when the profile is exported.</param>
        /// <returns>An instance of ITrace.</returns>
        public static ITrace CreateQVsTimeTrace(IEnumerable<IDriverAttribute> traceDataAttributes,
                                                IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                string label,
                                                string nameForConfigurationExchange)
        {
            // This is the static-source counterpart of the repeated-collection Q-versus-time
            // overload.
            return new IQVsTimeTrace(attributesDeterminingTraceAvailability,
                                     label,
                                     nameForConfigurationExchange,
                                     traceDataAttributes,
                                     new QVsTimeTraceStrategy());
        }

        /// <summary>
        /// Create a Noise Figure trace. 
        /// </summary>
        /// <param name="frequencyListAttribute"> the frequency list attribute for xaxis </param>
        /// <param name="yAxisAttribute"> the Y axis attribute </param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="label"> the label of the ITrace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreateNFTrace(IDriverAttribute frequencyListAttribute, 
                                           IDriverAttribute yAxisAttribute,
                                           IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                           string label,
                                           string nameForConfigurationExchange)
        {
            return new NFTrace(frequencyListAttribute, 
                               yAxisAttribute,
                               attributesDeterminingTraceAvailability,
                               label,
                               nameForConfigurationExchange);
        }

        /// <summary>
        /// Create a Phase Noise Trace
        /// </summary>
        /// <param name="smoothedTraceAttribute">The smoothed trace attribute</param>
        /// <param name="measuredTraceAttribute">The measured trace attribute</param>
        /// <param name="attributesDeterminingTraceAvailability">attributes that determine the availability of the trace</param>
        /// <param name="label"> the label of the ITrace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns> A new instance of ITrace</returns>
        public static ITrace CreatePhaseNoiseTrace(IDriverAttribute smoothedTraceAttribute,
                                                   IDriverAttribute measuredTraceAttribute,
                                                   IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                   string label,
                                                   string nameForConfigurationExchange)
        {
            // The labels come in X/Y pairs, one pair per data attribute, in the same order as the
            // attribute list passed on the next line. The smoothed trace takes entries 0 and 1,
            // and the measured trace takes entries 2 and 3. Reordering either list would swap the
            // axis labels between the two curves.
            var axisLabels = new List<string> { Strings.PhaseNoiseCaptureResultsXAxisLabel, Strings.PhaseNoiseCaptureResultsSmoothedYAxisLabel,
                                                Strings.PhaseNoiseCaptureResultsXAxisLabel, Strings.PhaseNoiseCaptureResultsMeasuredYAxisLabel };
            // Both curves share the same X axis label, and the graph title is the shared
            // Strings.PhaseNoise text, not the caller's label.
            return new PhaseNoiseTrace(attributesDeterminingTraceAvailability, label, nameForConfigurationExchange, new List<IDriverAttribute> { smoothedTraceAttribute, measuredTraceAttribute }, Strings.PhaseNoise, axisLabels);           
        }
        /// <summary>
        /// Create a Phase Noise PSD Trace
        /// </summary>
        /// <param name="phaseNoisePSDTraceAttribute">Phase noise PSD trace attribute</param>
        /// <param name="attributesDeterminingTraceAvailability">attributes that determine the availability of the trace</param>
        /// <param name="label"> the label of the ITrace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns> A new instance of ITrace</returns>
        public static ITrace CreatePhaseNoisePSDTrace(IDriverAttribute phaseNoisePSDTraceAttribute,
                                                      IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                      string label,
                                                      string nameForConfigurationExchange)
        {
            // A single attribute needs a single X/Y label pair. The caller's label serves as the
            // trace label, the graph title and the Y axis label, so changing it changes all three.
            return new PhaseNoiseTrace(attributesDeterminingTraceAvailability, label, nameForConfigurationExchange, new List<IDriverAttribute> { phaseNoisePSDTraceAttribute }, label, new List<string> { Strings.PhaseNoiseCaptureResultsXAxisLabel, label });
        }
        /// <summary>
        /// Create a trace for EVM and Magnitude Error AMPM Point Waveforms.
        /// </summary>
        /// <param name="pointWaveformsAttribute">The the point wavform attribute.</param>
        /// <param name="attributesDeterminingTraceAvailability">attributes that determine the availability of the trace</param>
        /// <param name="yAxisLabel">The label of the traces Y axis.</param>
        /// <param name="yAxisDataLabel">The label of the traces Y axis values</param>
        /// <param name="traceLabel">The graph label.</param>
        /// <param name="unit">The units of the data.</param>
        /// <param name="yAxisMinimumValue">Minimum value of the y axis</param>
        /// <param name="yAxisMaximumValue">Maximum value of the y axis</param>
        /// <param name="nameForConfigurationExchange">The graph name.</param>
        /// <returns>The trace.</returns>
        public static ITrace CreateAMPMPointWaveformsTrace(IDriverAttribute pointWaveformsAttribute,
                                                  IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                  string yAxisLabel,
                                                  string yAxisDataLabel,
                                                  string traceLabel,
                                                  Units unit,
                                                  double yAxisMinimumValue,
                                                  double yAxisMaximumValue,
                                                  string nameForConfigurationExchange)
        {
            return new AMPMPointWaveformsTrace(pointWaveformsAttribute,
                                                     attributesDeterminingTraceAvailability,
                                                     yAxisLabel,
                                                     yAxisDataLabel,
                                                     traceLabel,
                                                     unit,
                                                     yAxisMinimumValue,
                                                     yAxisMaximumValue,
                                                     nameForConfigurationExchange);
        }

        /// <summary>
        /// Create a trace for the AMPM Analog Waveform
        /// </summary>
        /// <param name="analogWaveformAttribute">The analog waveform attribute.</param>
        /// <param name="attributesDeterminingTraceAvailability">attributes that determine the availability of the trace</param>
        /// <param name="yAxisLabel">The label of the traces Y axis.</param>
        /// <param name="traceLabel">The graph label.</param>
        /// <param name="nameForConfigurationExchange">The graph name.</param>
        /// <returns>The trace.</returns>
        public static ITrace CreateAMPMAnalogWaveformTrace(IDriverAttribute analogWaveformAttribute,
                                                  IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                  string yAxisLabel,
                                                  string traceLabel,
                                                  string nameForConfigurationExchange)
        {
            return new AMPMAnalogWaveformTrace(analogWaveformAttribute,
                                                     attributesDeterminingTraceAvailability,
                                                     yAxisLabel,
                                                     traceLabel,
                                                     nameForConfigurationExchange);
        }
        /// <summary>
        /// Create a trace for the AMPM Processed Analog Waveform
        /// </summary>
        /// <param name="processedWaveformAttribute">The analog waveform attribute.</param>
        /// <param name="attributesDeterminingTraceAvailability">attributes that determine the availability of the trace</param>
        /// <param name="label">The graph label.</param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns>The trace.</returns>
        public static ITrace CreateAMPMProcessedAnalogWaveformTrace(IDriverAttribute processedWaveformAttribute,
                                                                    IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                                    string label,
                                                                    string nameForConfigurationExchange)
        {
            return new AMPMProcessedAnalogWaveformTrace(processedWaveformAttribute,
                                                        attributesDeterminingTraceAvailability,
                                                        label,
                                                        nameForConfigurationExchange);
        }

        /// <summary>
        /// Create a trace for the Power Ramp Analog Waveform Array
        /// </summary>
        /// <param name="waveformAttribute">The analog waveform array attribute.</param>
        /// <param name="attributesDeterminingTraceAvailability">attributes that determine the availability of the trace</param>
        /// <param name="label">The graph label.</param>
        /// <param name="nameForConfigurationExchange">The graph name.</param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreatePowerRampTrace(IDriverAttribute waveformAttribute,
                                                  IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                  string label,
                                                  string nameForConfigurationExchange)
        {
            // The power ramp is plotted in percent against seconds, with a default Y range of 0 to
            // 200. The two boolean flags go to the axis factory as given.
            return new AnalogWaveformArrayTrace(waveformAttribute,
                                                attributesDeterminingTraceAvailability,
                                                label,
                                                nameForConfigurationExchange,
                                                AxisInformationFactory.CreateXAxisInformation(Axis.S, AxisType.Double, Units.Time, new RealValueFormatter(1)),
                                                AxisInformationFactory.CreateYAxisInformation(Axis.PercentSign, AxisType.Double, Units.Percentage, AxisValueFormatterFactory.CreatePercentageValuePresenter(), 0, 200, true, false),
                                                PlotType.Line);
        }
        /// <summary>
        /// Create a trace for Analog Waveform Array
        /// </summary>
        /// <param name="waveformAttribute">The analog waveform array attribute.</param>
        /// <param name="attributesDeterminingTraceAvailability">attributes that determine the availability of the trace</param>
        /// <param name="label">The graph label.</param>
        /// <param name="nameForConfigurationExchange">The graph name.</param>
        /// <param name="xAxisInfo">Analog waveform array X axis information</param>
        /// <param name="yAxisInfo">Analog waveform array Y axis information</param>
        /// <param name="plotType">Plot type</param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreateAnalogWaveformArrayTrace(IDriverAttribute waveformAttribute,
                                                              IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,                                                              
                                                              string label,
                                                              string nameForConfigurationExchange,
                                                              IXAxisInformation xAxisInfo,
                                                              IYAxisInformation yAxisInfo,
                                                              PlotType plotType)
        {
            // The caller supplies both axes and the plot type. The power ramp factory above is a
            // preset form of this call.
            return new AnalogWaveformArrayTrace(waveformAttribute,
                                                attributesDeterminingTraceAvailability,
                                                label,
                                                nameForConfigurationExchange,
                                                xAxisInfo,
                                                yAxisInfo,
                                                plotType);
        }

        /// <summary>
        /// Create a time frequency trace
        /// </summary>
        /// <param name="pointWaveformTrace">Point waveform attribute which has trace data</param>
        /// <param name="attributesDeterminingTraceAvailability">attributes that determine the availability of the trace</param>
        /// <param name="label">The graph label.</param>
        /// <param name="measurementName">Measurement name. Its useful while exporting the profile</param>
        /// <param name="nameForConfigurationExchange">The graph name.</param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreateTimeFrequencyPointTrace(IDriverAttribute pointWaveformTrace,
                                                             IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                             string label,
                                                             string measurementName,
                                                             string nameForConfigurationExchange)
        {
            // The measurement name is passed along with the exchange name, and the trace uses it
            // when exporting.
            return new TimeFrequencyPointTrace(pointWaveformTrace,
                                               attributesDeterminingTraceAvailability,                                               
                                               label,
                                               measurementName,
                                               nameForConfigurationExchange);
        }

        /// <summary>
        /// Create a mod acc error frequency trace This is used when the data source element does not have a Y axis unit.
        /// </summary>
        /// <param name="waveformAttribute">The waveform attribute.</param>
        /// <param name="attributesDeterminingTraceAvailability">attributes that determine the availability of the trace</param>
        /// <param name="label">The graph label.</param>
        /// <param name="nameForConfigurationExchange">The graph name.</param>
        /// <returns>a new instance of ITrace </returns>
        public static ITrace CreateModAccFrequencyTrace(IDriverAttribute waveformAttribute,
                                      IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                      string label,
                                      string nameForConfigurationExchange)
        {
            return new ModAccFrequencyTrace(waveformAttribute,
                                            attributesDeterminingTraceAvailability,
                                            label,
                                            nameForConfigurationExchange);
        }

        /// <summary>
        /// Create a spectral flatness mean trace.
        /// </summary>
        /// <param name="waveformAttribute">The point waveform attribute.</param>
        /// <param name="attributesDeterminingTraceAvailability">attributes that determine the availability of the trace</param>
        /// <param name="label">The graph label.</param>
        /// <param name="nameForConfigurationExchange">The graph name.</param>
        /// <returns>a new instance of ITrace </returns>
        public static ITrace CreateSpectralFlatnessMeanTrace(IDriverAttribute waveformAttribute,
                                      IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                      string label,
                                      string nameForConfigurationExchange)
        {
            return new SpectralFlatnessMeanTrace(waveformAttribute,
                                                 attributesDeterminingTraceAvailability,
                                                  label,
                                                  nameForConfigurationExchange);
        }

        /// <summary>
        /// Create a unused tone error mean trace.
        /// </summary>
        /// <param name="waveformAttribute">The point waveform attribute.</param>
        /// <param name="attributesDeterminingTraceAvailability">attributes that determine the availability of the trace</param>
        /// <param name="label">The graph label.</param>
        /// <param name="nameForConfigurationExchange">The graph name.</param>
        /// <returns>a new instance of ITrace </returns>
        public static ITrace CreateUnusedToneErrorMeanTrace(IDriverAttribute waveformAttribute,
                                      IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                      string label,
                                      string nameForConfigurationExchange)
        {
            return new UnusedToneErrorMeanTrace(waveformAttribute,
                                                attributesDeterminingTraceAvailability,
                                                label,
                                                nameForConfigurationExchange);
        }
        /// <summary>
        /// Create a freqeuncy range trace. 
        /// </summary>
        /// <param name="spectrumAttribute"> the spectrum attribute </param>
        /// <param name="centerFrequencyAttribute"> the center frequency attribute </param>
        /// <param name="referenceLevelAttribute"> the reference level attribute </param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="label"> the label of the ITrace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreateFrequencyRangeTrace(IDriverAttribute spectrumAttribute,
                                                       IDriverAttribute centerFrequencyAttribute,
                                                       IDriverAttribute referenceLevelAttribute,
                                                       IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                       string label,
                                                       string nameForConfigurationExchange)
        {
            return new FrequencyRangeTrace(spectrumAttribute,
                                          centerFrequencyAttribute,
                                          referenceLevelAttribute,
                                          attributesDeterminingTraceAvailability,
                                          label,
                                          nameForConfigurationExchange);
        }

        /// <summary>
        /// An overload of the Create function
        /// Create a Orfs trace. This trace is used when the data source is dynamic.
        /// </summary>
        /// <param name="orfsTraceRepeatedAttributesCollection">The orfs trace data attributes</param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="yAxisUnits">The Y axis units of this trace field</param>
        /// <param name="yAxisLabel">The Y axis label of this trace field</param>
        /// <param name="label"> the label of the ITrace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns>A new instance of ITrace</returns>
        public static ITrace CreateOrfsTrace(IRepeatedAttributesCollection orfsTraceRepeatedAttributesCollection,
                                                 IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                 Units yAxisUnits,
                                                 string yAxisLabel,
                                                 string label,
                                                 string nameForConfigurationExchange)
        {
            
            // The Y units and label are fixed by the caller, not read from the data.
            return new OrfsTrace(orfsTraceRepeatedAttributesCollection,
                                     attributesDeterminingTraceAvailability,
                                     yAxisUnits,
                                     yAxisLabel,
                                     label,
                                     nameForConfigurationExchange);
        }

        /// <summary>
        /// Create a orfs trace. This trace is used when the data source is static.
        /// </summary>
        /// <param name="orfsTraceAttribute">the orfs trace data attribute</param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="yAxisUnits">The Y axis units of this trace field</param>
        /// <param name="yAxisLabel">The Y axis label of this trace field</param>
        /// <param name="label"> the label of the ITrace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns></returns>
        public static ITrace CreateOrfsTrace(IDriverAttribute orfsTraceAttribute,
                                                 IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                 Units yAxisUnits,
                                                 string yAxisLabel,
                                                 string label,
                                                 string nameForConfigurationExchange)
        {
            // This is the static-source form, with the same caller-fixed Y units and label.
            return new OrfsTrace(orfsTraceAttribute,
                                     attributesDeterminingTraceAvailability,
                                     yAxisUnits,
                                     yAxisLabel,
                                     label,
                                     nameForConfigurationExchange);
        }

        /// <summary>
        /// Create a PAVT trace
        /// </summary>
        /// <param name="pavtWaveformTraceRepeatedAttributesCollection">The Point Waveform Attribute</param>
        /// <param name="attributesDeterminingTraceAvailability">attributes that determine the availability of the trace</param>
        /// <param name="xAxisLabel">X Axis Label for the PAVT graph.</param>
        /// <param name="label">Graph Label</param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns>a new instance of ITrace </returns>
        public static ITrace CreatePAVTTrace( IRepeatedAttributesCollection pavtWaveformTraceRepeatedAttributesCollection,
                                      IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                      string xAxisLabel,
                                      string label,
                                      string nameForConfigurationExchange)
        {
            return new PAVTTrace(pavtWaveformTraceRepeatedAttributesCollection,
                                 attributesDeterminingTraceAvailability,
                                 xAxisLabel,
                                 label,
                                 nameForConfigurationExchange);
        }

        /// <summary>
        /// Create a trace for PAVT All segments mode
        /// </summary>
        /// <param name="traceAttribute">Point wavform trace attribute</param>
        /// <param name="attributesDeterminingTraceAvailability">attributes that determine the availability of the trace</param>
        /// <param name="yAxisLabel">Y axis label for the PAVT graph</param>
        /// <param name="label">Graph Label</param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns>a new instance of ITrace </returns>
        public static ITrace CreatePAVTAllSegmentsTrace(IDriverAttribute traceAttribute,
                                                        IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,                                                        
                                                        string yAxisLabel,
                                                        string label,
                                                        string nameForConfigurationExchange)
        {
            return new PAVTAllSegmentsTrace(traceAttribute,
                                            attributesDeterminingTraceAvailability,
                                            yAxisLabel,
                                            label,
                                            nameForConfigurationExchange);
        }
        /// <summary>
        /// Create the trace for EVM point waveform attribute.
        /// </summary>
        /// <param name="pointWaveformsAttribute">The traces attribute.</param>
        /// <param name="xAxisLabel">The X axis label.</param>
        /// <param name="label">The trace label.</param>
        /// <param name="nameForConfigurationExchange">The graph name.</param>
        /// <returns></returns>
        public static ITrace CreateEVMPointWaveformsTrace(IDriverAttribute pointWaveformsAttribute,
                                                          string xAxisLabel,
                                                          string label,
                                                          string nameForConfigurationExchange)
        {
            return new EVMPointWaveformsTrace(pointWaveformsAttribute,
                                                  xAxisLabel,
                                                  label,
                                                  nameForConfigurationExchange);
        }

        /// <summary>
        /// Create the trace for Smith Chart.
        /// </summary>
        /// <param name="attributesDeterminingTraceAvailability">The attributes that determine the availability of the trace</param>
        /// <param name="label">The trace label on UI</param>
        /// <param name="nameForConfigurationExchange">The name of the trace used for configuration exchange</param>
        /// <param name="frequencyListAttribute">The attribute specifying the frequency list</param>
        /// <param name="displayMode">The Smith chart display mode</param>
        /// <param name="plotManager">The Plot Manager for the trace</param>
        /// <returns></returns>
        public static ITrace CreateSmithChartTrace(IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                   string label,
                                                   string nameForConfigurationExchange,
                                                   IDriverAttribute frequencyListAttribute,
                                                   SmithDisplayModes displayMode,
                                                   IPlotManager plotManager)
        {
            // The display mode and frequency list are passed unchanged. The plot manager supplies
            // the data.
            return new SmithChartTrace(attributesDeterminingTraceAvailability,
                                       label,
                                       nameForConfigurationExchange,
                                       frequencyListAttribute,
                                       displayMode,
                                       plotManager);
        }

        /// <summary>
        /// Create the trace for Polar Chart.
        /// </summary>
        /// <param name="attributesDeterminingTraceAvailability">The attributes that determine the availability of the trace</param>
        /// <param name="label">The trace label on UI</param>
        /// <param name="nameForConfigurationExchange">The name of the trace used for configuration exchange</param>
        /// <param name="frequencyListAttribute">The attribute specifying the frequency list</param>
        /// <param name="plotManager">The Plot Manager for the trace</param>
        /// <returns></returns>
        public static ITrace CreatePolarChartTrace(IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
            string label,
            string nameForConfigurationExchange,
            IDriverAttribute frequencyListAttribute,
            IPlotManager plotManager)
        {
            // This is the same as the Smith chart trace, with no display mode.
            return new PolarChartTrace(attributesDeterminingTraceAvailability,
                                       label,
                                       nameForConfigurationExchange,
                                       frequencyListAttribute,                                       
                                       plotManager);
        }

        /// <summary>
        /// Create PointWaveformArrayTrace.
        /// </summary>
        /// <param name="dataAttributes">Data attributes.</param>
        /// <param name="attributesDeterminingTraceAvailability">The attributes that determine the availability of the trace</param>
        /// <param name="label">The trace label on UI</param>
        /// <param name="nameForConfigurationExchange">The name of the trace used for configuration exchange</param>
        /// <param name="xAxisInfo">The attribute which specifies X axis information.</param>
        /// <param name="yAxisInfo">The attribute which specifies Y axis information.</param>
        /// <returns>A new instance of PointWaveformArrayTrace.</returns>
        public static ITrace CreatePointWaveformArrayTrace(IEnumerable<IDriverAttribute> dataAttributes,
                                                           IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                           string label,
                                                           IXAxisInformation xAxisInfo,
                                                           IYAxisInformation yAxisInfo,                                                           
                                                           string nameForConfigurationExchange)
        {
            // Note that the parameter order differs between this method and the constructor.
            // nameForConfigurationExchange comes last in both, after the axis information.
            return new PointWaveformArrayTrace(dataAttributes,
                                               attributesDeterminingTraceAvailability,
                                               label,
                                               xAxisInfo,
                                               yAxisInfo,
                                               nameForConfigurationExchange);
        }       

        /// <summary>
        /// Create a spur trace. 
        /// </summary>
        /// <param name="spectrumArrayAttribute"> the spectrum array attribute </param>
        /// <param name="centerFrequencyAttribute"> the center frequency attribute </param>
        /// <param name="referenceLevelAttribute"> the reference level attribute </param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="traceRangeIndexAttribute"> the trace range index attribute </param>
        /// <param name="label"> the label of the ITrace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns></returns>
        public static ITrace CreateSpurTrace(IDriverAttribute spectrumArrayAttribute,
                                             IDriverAttribute centerFrequencyAttribute,
                                             IDriverAttribute referenceLevelAttribute,
                                             IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                             IDriverAttribute traceRangeIndexAttribute,
                                             string label,
                                             string nameForConfigurationExchange)
        {
            return new SpurTrace(spectrumArrayAttribute,
                                 centerFrequencyAttribute,
                                 referenceLevelAttribute,
                                 attributesDeterminingTraceAvailability,
                                 traceRangeIndexAttribute,
                                 label,
                                 nameForConfigurationExchange);
        }

        /// <summary>
        /// Create an analog harm trace. 
        /// </summary>
        /// <param name="analogWaveformArrayAttribute"> the analog waveform array attribute </param>
        /// <param name="centerFrequencyAttribute"> the center frequency attribute </param>
        /// <param name="referenceLevelAttribute"> the reference level attribute </param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="label"> the label of the ITrace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns></returns>
        public static ITrace CreateHarmTrace(IDriverAttribute analogWaveformArrayAttribute,
                                             IDriverAttribute centerFrequencyAttribute,
                                             IDriverAttribute referenceLevelAttribute,
                                             IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                             string label,
                                             string nameForConfigurationExchange)
        {
            return new HarmTrace(analogWaveformArrayAttribute,
                                 centerFrequencyAttribute,
                                 referenceLevelAttribute,
                                 attributesDeterminingTraceAvailability,
                                 label,
                                 nameForConfigurationExchange);
        }

        /// <summary>
        /// Create an analog IM trace. 
        /// </summary>
        /// <param name="spectrumArrayAttribute"> the spectrum attribute </param>
        /// <param name="centerFrequencyAttribute"> the center frequency attribute </param>
        /// <param name="referenceLevelAttribute"> the reference level attribute </param>
        /// <param name="attributesDeterminingTraceAvailability"> attributes that determine the availability of the trace </param>
        /// <param name="label"> the label of the ITrace </param>
        /// <param name="nameForConfigurationExchange"> name used when the profile is exported in xml format</param>
        /// <returns> a new instance of ITrace </returns>
        public static ITrace CreateIMTrace(IDriverAttribute spectrumArrayAttribute,
                                           IDriverAttribute centerFrequencyAttribute,
                                           IDriverAttribute referenceLevelAttribute,
                                           IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                           string label,
                                           string nameForConfigurationExchange)
        {
            return new IMTrace(spectrumArrayAttribute,
                               centerFrequencyAttribute,
                               referenceLevelAttribute,
                               attributesDeterminingTraceAvailability,
                               label,
                               nameForConfigurationExchange);
        }

        /// <summary>Create an analog pulse amplitude trace.</summary>
        /// <param name="analogWaveformAttribute">the spectrum analog waveform attribute</param>
        /// <param name="referenceLevelAttribute">the reference level attribute</param>
        /// <param name="attributesDeterminingTraceAvailability">attributes that determine the availability of the trace</param>
        /// <param name="supportsMarker">flag indicating whether the markers are allowed in the plane</param>
        /// <param name="markerCollection">the active marker collection for the trace</param>
        /// <param name="associatedMarkerTrace">the associated trace ID of the marker field that is associated with the particular trace field</param>
        /// <param name="label">the label of the ITrace</param>
        /// <param name="traceName">name of the trace provided by XML</param>
        /// <param name="nameForConfigurationExchange">Name used when the profile is exported in xml format</param>
        /// <returns>a new instance of ITrace</returns>
        public static ITrace CreatePulseAmplitudeTrace(IDriverAttribute analogWaveformAttribute,
                                                       IDriverAttribute referenceLevelAttribute,
                                                       IEnumerable<IDriverAttribute> attributesDeterminingTraceAvailability,
                                                       bool supportsMarker,
                                                       IMarkerCollection markerCollection,
                                                       long associatedMarkerTrace,
                                                       string label,
                                                       string traceName,
                                                       string nameForConfigurationExchange)
        {
            // The waveform attribute itself is the source of the Y axis units here, so it must
            // implement IFloatWaveformAttribute. Any other attribute type makes this cast throw an
            // InvalidCastException before a trace is built.
            var powerUnitsAttribute = (IFloatWaveformAttribute)analogWaveformAttribute;
            // The axis is given Units.Absolute and no fixed unit. The unit shown to the user comes
            // from the waveform's own Units through the two strategies below.
            Units yUnits = Units.Absolute;

            // Both lambdas read powerUnitsAttribute.Units each time the axis asks for them, not
            // once here. The Y axis label and value text therefore follow any later change to the
            // waveform's units.
            IYAxisInformation yAxisInformation = AxisInformationFactory.CreateYAxisInformation(new DelegateBasedLabelStrategy(() => powerUnitsAttribute.Units.BaseUnits),
                                                                                               AxisType.Double,
                                                                                               yUnits,
                                                                                               new UnitLabelBasedValuePresenterStrategy(() => powerUnitsAttribute.Units.UnitsLabel),
                                                                                               -120,
                                                                                               0);

            // This reuses AnalogPowerTrace, the same type as CreateAnalogPowerTrace. The only
            // difference is that the Y axis here is unit-driven instead of fixed to dBm. Both keep
            // the same default range of -120 to 0.
            return new AnalogPowerTrace(analogWaveformAttribute,
                                        referenceLevelAttribute,
                                        attributesDeterminingTraceAvailability,
                                        supportsMarker,
                                        markerCollection,
                                        associatedMarkerTrace,
                                        label,
                                        traceName,
                                        yAxisInformation,
                                        nameForConfigurationExchange);
        }

        private static IYAxisInformation CreateCDEYAxisInformation()
        {
            // Both CDE overloads share this one Y axis: dB with a default range of -120 to 0.
            // Changing it changes both the static and the dynamic CDE traces.
            return AxisInformationFactory.CreateYAxisInformation(Axis.Db, AxisType.Double, Units.Db, AxisValueFormatterFactory.CreateDbUnitsValuePresenter(), -120, 0);
        }
    }
}
