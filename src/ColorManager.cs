/*
 * Hands out plot colors in two ways. Static lookups pick a color from PlotColors.PlotColorList by
 * index while skipping the color of a given trace, and return it as a brush: the list color as-is
 * for line plots, or with the resource opacity for annotations. An instance tracks which list
 * colors are reserved for measurements, mapping each color's string form to an availability flag.
 * ReserveAvailableMeasurementColor marks one in use and UnReserveMeasurementColor frees it again,
 * so calls are meant to be paired per measurement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using NationalInstruments.InstrumentFramework.Controls;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    internal sealed class ColorManager : IColorManager
    {
        #region Fields

        /// <summary>
        /// Both resource values are read once, when the type is first used, and the casts need the
        /// keys to hold a Color and a float.
        /// </summary>
        private static readonly ResourceDictionary RFSigAnResourceDictionary = RFSigAnResources.GetReference();
        private static readonly Color DefaultMeasurementColor = (Color)RFSigAnResourceDictionary["DefaultMeasurementColor"];
        private static readonly float AnnotationOpacity  = (float)RFSigAnResourceDictionary["AnnotationOpacity"];

        #endregion

        #region constructor

        public ColorManager()
        {
            // Keys are the colors' ToString() text, the same strings Reserve hands out and
            // UnReserve expects; a color listed twice would make Add throw on the duplicate key.
            this.measurementColorsDictionary = new Dictionary<String, Availability>();
            foreach (var plotColor in PlotColors.PlotColorList)
            {
                this.measurementColorsDictionary.Add(plotColor.ToString(), Availability.Available);
            }
        }

        #endregion

        #region Public Method

        public static SolidColorBrush GetAnnotationSolidColorBrushAt(int index, Color traceColor)
        {
            var color = ColorManager.GetColorAt(index, traceColor);
            // Color is a struct, so this changes only the local copy; ScA sets the alpha on the 0
            // to 1 scale.
            color.ScA = ColorManager.AnnotationOpacity;

            return color.CreateFrozenSolidColorBrush();
        }

        public static SolidColorBrush GetLinePlotSolidColorBrushAt(int index, Color traceColor)
        {
            return ColorManager.GetColorAt(index, traceColor).CreateFrozenSolidColorBrush();
        }

        public String ReserveAvailableMeasurementColor()
        {
            // When every list color is in use the default color is returned without being tracked,
            // so several measurements can share it, and unreserving it changes nothing unless it
            // is also a list color.
            if (!this.measurementColorsDictionary.Values.Contains(Availability.Available))
            {
                return DefaultMeasurementColor.ToString();
            }
            // Which free color is picked follows the dictionary's enumeration order.
            string color = this.measurementColorsDictionary.First(x => x.Value == Availability.Available).Key;
            this.measurementColorsDictionary[color] = Availability.InUse;
            return color;
        }

        public void UnReserveMeasurementColor(String color)
        {
            // Null and strings that are not keys are ignored, so freeing the same color twice is
            // harmless.
            if (color == null)
            {
                return;
            }
            if (this.measurementColorsDictionary.Keys.Contains(color))
            {
                this.measurementColorsDictionary[color] = Availability.Available;
            }
        }
        #endregion

        #region Private

        enum Availability
        {
            InUse,
            Available
        }

        private static Color GetColorAt(int index, Color traceColor)
        {
            // Rotates the list to start just after the trace color and drop it, so the result
            // never matches its trace: with list A,B,C,D and trace B the list becomes C,D,A, and
            // index 4 picks 4 % 3 = 1, which is D. A trace color not in the list leaves the full
            // list, and the index is expected to be zero or more.
            int indexOfGuardColor = PlotColors.PlotColorList.IndexOf(traceColor);
            IList<Color> supportedColors = null;
            if (indexOfGuardColor != -1)
            {
                supportedColors = PlotColors.PlotColorList.Skip(indexOfGuardColor + 1).Concat(PlotColors.PlotColorList.Take(indexOfGuardColor)).ToList();
            }
            else
            {
                supportedColors = PlotColors.PlotColorList;
            }
            return (supportedColors.ElementAt(index % supportedColors.Count()));
        }
        #endregion

        /// <summary>
        /// Availability of each plot color, keyed by its string form; filled in the constructor and
        /// never given new keys.
        /// </summary>
        IDictionary<String, Availability> measurementColorsDictionary;
    }
}
