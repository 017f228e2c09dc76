using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// This class is used to create ListModeControlColumnParameters. This class can be used
    /// to create complex list configurations that can be passed to the ListMode control.
    /// </summary>
    public static class ListModeControlColumnParametersFactory
    {
        /// <summary>
        /// Creates a list of list mode control column parameters.
        /// </summary>
        /// <param name="attributeTags">List of attribute tags. Each tag corresponds to a column in list mode.</param>
        /// <param name="attributeDictionary">A dictionary of attributes, indexed by attribute tag, TBX will return this dictionary.</param>
        /// <returns>A list of list mode control column parameters.</returns>
        public static IList<ListModeControlColumnParameters> CreateListModeControlColumnParameters(IEnumerable<string> attributeTags, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            // The columns come out in the same order as the tags, one column per tag.
            var listModeColumnParameters = new List<ListModeControlColumnParameters>();
            foreach (string tag in attributeTags)
            {
                // Every tag must exist in the dictionary and name a DoubleArrayAttribute;
                // otherwise a lookup or cast exception is thrown.
                var attrib = GetDoubleArrayAttribute(tag, attributeDictionary);
                // Each column gets a one-element default array holding the attribute's default
                // element.
                var attribDefaultValues = new double[] { attrib.DefaultArrayElement };
                listModeColumnParameters.Add(new ListModeControlColumnParameters(attrib, attribDefaultValues));
            }

            return listModeColumnParameters;
        }

        /// <summary>
        /// Creates a list mode control column parameters.
        /// </summary>
        /// <param name="attributeTag">Attribute tag that corresponds to a column in list mode.</param>
        /// <param name="attributeDictionary">A dictionary of attributes, indexed by attribute tag, TBX will return this dictionary.</param>
        /// <param name="columnMinWidth">The minimum width to use for the column, when displaying the list mode control.</param>
        /// <returns>Returns a list mode control column parameters.</returns>
        public static ListModeControlColumnParameters CreateListModeControlColumnParameters(string attributeTag, Dictionary<string, IDriverAttribute> attributeDictionary, double columnMinWidth)
        {
            // The tag must exist in the dictionary and name a DoubleArrayAttribute, or a lookup or
            // cast exception is thrown.
            var attrib = GetDoubleArrayAttribute(attributeTag, attributeDictionary);
            var attribDefaultValues = new double[] { attrib.DefaultArrayElement };
            return new ListModeControlColumnParameters(attrib, attribDefaultValues, columnMinWidth);
        }

        private static DoubleArrayAttribute GetDoubleArrayAttribute(string attributeTag, Dictionary<string, IDriverAttribute> attributeDictionary)
        {
            // A missing tag throws KeyNotFoundException, and an attribute of another type throws
            // InvalidCastException.
            return (DoubleArrayAttribute)attributeDictionary[attributeTag];
        }
    }
}
