using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using NationalInstruments.Controls.Tables.Model;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    using AlphanumericStringComparer = NationalInstruments.Controls.Tables.AlphanumericStringComparer;

    /// <summary>
    /// Table columns available for management.
    /// </summary>
    public sealed class TableColumnManager
    {
        /// <summary>
        /// Used only as the XML namespace of the column names.
        /// </summary>
        private const string TableNamespace = "http://www.vendor.example/InstrumentFramework";

        /// <summary>
        /// Initializes a new instance of the <see cref="TableColumnManager"/> class.
        /// </summary>
        public TableColumnManager() => AttributeNameToColumnDescriptorMap = new Dictionary<string, ColumnDescriptor>();

        /// <summary>
        /// Gets the attribute descriptors to display.
        /// </summary>
        /// <value>The attribute descriptors to display.</value>
        public ColumnDescriptor[] ColumnsToDisplay => AttributeNameToColumnDescriptorMap.Values.ToArray();

        /// <summary>
        /// Gets the attribute name to column descriptor map.
        /// </summary>
        /// <value>The attribute name to column descriptor map.</value>
        internal Dictionary<string, ColumnDescriptor> AttributeNameToColumnDescriptorMap { get; private set; }

        /// <summary>
        /// Returns a column descriptor for a given attribute Name={attribute.ColumnGroupingName} or returns null
        /// if the attribute is unknown or not part of the ColumnsToDisplay.
        /// </summary>
        /// <param name="attributeName">The name of the attribute.</param>
        /// <returns>A column descriptor for the <paramref name="attributeName"/> or null if the attribute is unknown.</returns>
        public ColumnDescriptor? GetColumnDescriptor(string attributeName) => AttributeNameToColumnDescriptorMap.TryGetValue(attributeName, out var descriptor) ? descriptor : null;

        /// <summary>
        /// Gets a column descriptor that is based upon the <paramref name="attribute"/>. If an existing one does not exist,
        /// it is created on demand and a new column is created.
        /// </summary>
        /// <param name="attribute">The view model attribute that defines the column.</param>
        /// <param name="newColumnCreated"><see langword="true"/> if a new one is created; otherwise <see langword="false"/>.</param>
        /// <returns>A column descriptior for the <paramref name="attribute"/>.</returns>
        public ColumnDescriptor GetColumnDescriptor(IViewModelAttribute attribute, out bool newColumnCreated)
        {
            newColumnCreated = false;
            if (!AttributeNameToColumnDescriptorMap.TryGetValue(attribute.ColumnGroupingName, out var descriptor))
            {
                Type valueType = attribute.ValueType;

                TableDataColumn col = CreateColumn(attribute.ColumnGroupingName, attribute.Name, valueType, attribute.ColumnWeight, attribute.Access == AttributeAccess.ReadOnly, attribute.IsCellInlineEditable);
                newColumnCreated = true;

                // Live columns are forced read-only and unsortable, whatever the attribute's
                // access says.
                if (attribute.LiveUpdate)
                {
                    col.IsSortable = false;
                    col.IsReadOnly = true;
                    col.LiveDataColumn = true;
                }

                descriptor = new ColumnDescriptor(col);
                AttributeNameToColumnDescriptorMap.Add(attribute.ColumnGroupingName, descriptor);
            }

            return descriptor;
        }

        /// <summary>
        /// Gets the data column that is based upon the <paramref name="attribute"/>. If an existing one does not exist,
        /// it is created on demand and a new column is created.
        /// </summary>
        /// <param name="attribute">The view model attribute that defines the column.</param>
        /// <param name="newColumn"><see langword="true"/> if a new one is created; otherwise <see langword="false"/>.</param>
        /// <returns>The column descriptor for the <paramref name="attribute"/>.</returns>
        public IDataColumn GetColumn(IViewModelAttribute attribute, out bool newColumn) => GetColumnDescriptor(attribute, out newColumn).Column;

        /// <summary>
        /// Updates the <see langword="this"/> object to remove <paramref name="deletedColumnDescriptors"/>.
        /// </summary>
        /// <param name="deletedColumnDescriptors">The deleted column descriptors.</param>
        public void UpdateColumnsDeleted(IEnumerable<ColumnDescriptor> deletedColumnDescriptors) => AttributeNameToColumnDescriptorMap.RemoveKeysWhere(key => deletedColumnDescriptors.Contains(AttributeNameToColumnDescriptorMap[key]));

        private TableDataColumn CreateColumn(string columnName, string localizedName, Type type, double weight, bool isReadOnly = false, bool isInlineEditable = false)
        {
            // EncodeName turns names that are not valid XML names into a valid XName, so any
            // grouping name can be used.
            var col = new TableDataColumn(XName.Get(XmlConvert.EncodeName(columnName), TableNamespace), localizedName, type)
            {
                IsInlineEditable = isInlineEditable,
                IsReadOnly = isReadOnly,
                Weight = weight
            };

            // currently only one StringComparable is used.
            if (type == typeof(string))
            {
                // This replaces the NameComparer that the TableDataColumn constructor installs,
                // for string columns only.
                col.Comparer = new AlphanumericStringComparer();
            }

            return col;
        }
    }
}
