using System.Linq;
using NationalInstruments.Core.IO;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    internal static class DataCaptureConfigurationUtility
    {
        /// <summary>
        /// Collects the names and values for specified attributes and returns a data item.
        /// </summary>
        /// <param name="parent">The parent data item.</param>
        /// <param name="attributesForDataCaptureConfiguration">The attributes for data capture configuration.</param>
        /// <param name="attributes">The attributes.</param>
        /// <param name="header">The header of display for this group of attributes.</param>
        /// <returns>The data item.</returns>
        public static TabularDataItem CollectConfigurationDataItem(
            IDataItem parent,
            IEnumerable<string> attributesForDataCaptureConfiguration,
            IEnumerable<IDriverAttribute> attributes,
            string header = null)
        {
            // A null header becomes an empty string, so the table always has a header.
            TabularDataItem item = new TabularDataItem(header ?? string.Empty, parent);
            // Only viewable attributes whose tag is in the list are kept. They are sorted by where
            // the tag sits in that list, and attributes that give no tabular row are dropped.
            var rows = attributes
                .Where(attribute => attribute.Viewable && attributesForDataCaptureConfiguration.Contains(attribute.Tag))
                .OrderBy(attribute => attributesForDataCaptureConfiguration.IndexOf(attribute.Tag))
                .Select(attribute => GetAttributeValue(attribute))
                .Where(value => value != null);
            item.TabularData.AddRange(rows);
            return item;
        }

        /// <summary>
        /// Collects the configuration data items for repeated groups. Each instance of a group is a child data item.
        /// The child data items are flattened to a list of data items.
        /// </summary>
        public static IEnumerable<TabularDataItem> CollectRepeatedConfigurationDataItems(
            IRepeatedAttributesCollection repeatedAttributesCollection,
            IEnumerable<string> attributesForDataCaptureConfiguration,
            IDataItem parent)
        {
            var items = new List<TabularDataItem>();
            for (var i = 0; i < repeatedAttributesCollection.Count; i++)
            {
                // The header is the group name plus a zero-based index, for example "Trace 0",
                // "Trace 1".
                var header = string.Format(
                    "{0} {1}",
                    repeatedAttributesCollection.GroupName,
                    i);
                var attributes = repeatedAttributesCollection.CollectLeafNodeAttributesForIndex(i);
                var table = CollectConfigurationDataItem(
                    parent,
                    attributesForDataCaptureConfiguration,
                    attributes,
                    header);
                //Add repeated attributes in this instance of the group recursively
                var dataItems = repeatedAttributesCollection.GetRepeatedAttributeCollectionsForIndex(i)
                    .SelectMany(repeatedAttributes => CollectRepeatedConfigurationDataItems(
                        repeatedAttributes,
                        attributesForDataCaptureConfiguration,
                        table)).ToArray();
                // An instance is left out when neither it nor any nested group has data. Otherwise
                // its table comes first, followed by the nested tables.
                if (table.TabularData.Any() || dataItems.Any())
                {
                    items.Add(table);
                    items.AddRange(dataItems);
                }
            }
            return items;
        }
        
        /// <summary>
        /// Only attributes that support data capture and give a scalar item become a row. Null and
        /// every other case give null, which the caller filters out.
        /// </summary>
        private static TabularDataItemRow GetAttributeValue(IDriverAttribute attribute) => attribute switch
        {
            null => null,
            IAttributeDataCapture dataCaptureAttribute => dataCaptureAttribute.CollectData() switch
            {
                IScalarDataItem attributeData => new TabularDataItemRow(
                    attributeData.Label,
                    attributeData.Values,
                    attributeData.Units),
                _ => null
            },
            _ => null
        };
        
        /// <summary>
        /// Removes any invalid file name characters from the provided string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The string without any invalid characters.</returns>
        public static string RemoveUnsupportedFileNameCharacters(string value) =>
            string.Concat(value.Split(LongPath.GetInvalidFileNameChars(), System.StringSplitOptions.RemoveEmptyEntries));

    }
}
