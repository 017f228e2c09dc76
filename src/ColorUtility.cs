/*
 * Maps an index to one of ten named annotation colors, cycling through them so that any
 * non-negative index yields a color.
 */
using System.Windows.Media;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    internal static class ColorUtility
    {
        private static string[] annotationColorStrings = new string[] {  "Aquamarine",
                                                                        "Coral",
                                                                        "Violet",
                                                                        "Khaki",
                                                                        "Turquoise",
                                                                        "Orchid",
                                                                        "Teal",
                                                                        "CadetBlue",
                                                                        "Tan",
                                                                        "Fuchsia",
                                                                    };
        
        public static Color GetAnnotationColorAt(int index)
        {
            // The index wraps modulo the ten names, so 13 gives 3, "Khaki"; the name is parsed
            // into a Color again on every call.
            return (Color)ColorConverter.ConvertFromString(annotationColorStrings[index % annotationColorStrings.Length]);
        }
    }
}
