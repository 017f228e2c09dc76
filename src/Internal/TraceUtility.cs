using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal static class TraceUtility
    {
        /// <summary>
        /// Evenly spaced points centered on zero across the span. For example, span 10 with 5
        /// points gives -5, -2.5, 0, 2.5, 5.
        /// </summary>
        internal static double[] GetRelativeFrequencyValues(double span, int numberOfPoints)
        {
            var relativeFrequencies = new double[numberOfPoints];
            double startFrequency = -(span / 2.0);
            double frequencyStep = span / (numberOfPoints - 1.0);
            for (int index = 0; index < numberOfPoints; ++index)
            {
                relativeFrequencies[index] = startFrequency + frequencyStep * index;
            }

            return relativeFrequencies;
        }

        internal static string CreateCursorNameFromTraceAndMarkerNumber(int traceNumber, int markerNumber)
        {
            // Format is Marker_<trace>_<marker>. For example, trace 2 with marker 3 gives
            // "Marker_2_3".
            return string.Format("Marker_{0}_{1}", traceNumber, markerNumber);
        }

        internal static int GetMarkerNumberFromCursorName(string cursorName)
        {
            var delimiter = new char[1] { '_' };
            string[] values = cursorName.Split(delimiter);
            // Only the last underscore-separated part is read. A non-integer there makes int.Parse
            // throw.
            return int.Parse(values[values.Length - 1]);
        }

        internal static string RemoveTrailingZeroes(string input)
        {
            string result = input;

            //REMOVES TRAILING ZEROS IF FOUND
            if (!input.Equals(null) && !input.Equals(string.Empty))
            {
                // "0.0" is mapped straight to "0" before the regex step.
                if (input.Equals("0.0"))
                {
                    result = "0";
                }
                else
                {
                    var matchLastChar = input[input.Length - 1].ToString();
                    var strRegex = "[0]+" + matchLastChar + "$";
                    var re = new Regex(strRegex);
                    var match = re.Match(input);
                    if (match.Success)
                    {
                        result = input.Remove(input.Length - (match.Value.Length), (match.Value.Length - 1));
                        if (result.EndsWith("." + matchLastChar))
                        {
                            result = result.Remove(result.Length - 2, 1);
                        }
                    }
                }
            }
            return result;
        }

        public static IEnumerable<GenericWaveform<ComplexSingle>>
            CreateComplexSingleArrayWaveforms(IDriverAttribute driverAttribute)
        {
            var attribute = driverAttribute as ComplexSingleEnumerableArrayAttribute;
            // The attribute must be of this type and viewable. Otherwise the result is empty.
            if (attribute != null && driverAttribute.Viewable)
            {
                var value = attribute.CurrentValue;
                // The value is returned only if at least one waveform has samples. A null or
                // all-empty value yields an empty sequence.
                if (value != null && value.Any(x => x.Samples.Any()))
                {
                    return value;
                }
            }

            return Enumerable.Empty<GenericWaveform<ComplexSingle>>();
        }

        /// <summary>
        /// Gets the point waveforms of a viewable point waveform or point waveform array attribute
        /// that hold samples; any other attribute gives none.
        /// </summary>
        public static IEnumerable<PointWaveform> CreatePointWaveforms(IDriverAttribute driverAttribute)
        {
            if (driverAttribute == null || !driverAttribute.Viewable)
            {
                return Enumerable.Empty<PointWaveform>();
            }

            if (driverAttribute is Attribute<PointWaveform> pointWaveformAttribute)
            {
                var pointWaveform = pointWaveformAttribute.CurrentValue;
                return pointWaveform != null && pointWaveform.SampleCount > 0 ? new[] { pointWaveform } : Enumerable.Empty<PointWaveform>();
            }

            if (driverAttribute is ArrayAttribute<PointWaveform> pointWaveformArrayAttribute && pointWaveformArrayAttribute.CurrentValue != null)
            {
                return pointWaveformArrayAttribute.CurrentValue.Where(pointWaveform => pointWaveform != null && pointWaveform.SampleCount > 0).ToList();
            }

            return Enumerable.Empty<PointWaveform>();
        }

        /// <summary>
        /// Gets the legend labels of a point waveform attribute: the labels of each plot of an
        /// array attribute, otherwise the attribute's own label.
        /// </summary>
        public static IEnumerable<string> CollectPointWaveformPlotLegendLabels(IAttribute attribute)
        {
            return attribute is PointWaveformArrayAttribute pointWaveformArrayAttribute
                ? pointWaveformArrayAttribute.PlotLegendLabels
                : new[] { attribute.Label };
        }

        /// <summary>
        /// Creates the graph configuration of a trace of point waveforms from its axis
        /// information: the Y range, unit and auto scale of the Y axis, and a double or long X
        /// axis in the X axis unit.
        /// </summary>
        public static DefaultGraphConfiguration CreatePointWaveformGraphConfiguration(IXAxisInformation xAxisInformation, IYAxisInformation yAxisInformation)
        {
            IXAxisGraphConfiguration xAxisGraphConfiguration = xAxisInformation.Type == AxisType.Integer
                ? new IntegerXAxisGraphConfiguration(xAxisInformation.Unit)
                : new DoubleXAxisGraphConfiguration(xAxisInformation.Unit, 4);

            return new DefaultGraphConfiguration(
                yAxisInformation.DefaultMinimumValue,
                yAxisInformation.DefaultMaximumValue,
                yAxisInformation.Unit,
                yAxisInformation.IsAutoScaleSupported,
                yAxisInformation.DefaultAutoScaleValue,
                xAxisGraphConfiguration);
        }

        /// <summary>
        /// Creates the view model of a trace of point waveforms, with a long X axis for an integer
        /// axis type and a double one otherwise.
        /// </summary>
        public static ITraceViewModel CreatePointWaveformArrayTraceViewModel(IPointWaveformArrayTrace trace, string label, IInstrumentViewModel instrumentViewModel)
        {
            if (trace.XAxisInformation.Type == AxisType.Integer)
            {
                return new PointWaveformArrayTraceViewModel<long>(trace, label, instrumentViewModel);
            }

            return new PointWaveformArrayTraceViewModel<double>(trace, label, instrumentViewModel);
        }
    }
}
