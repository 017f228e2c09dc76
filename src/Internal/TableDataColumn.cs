using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;
using NationalInstruments.Controls.Tables.Model;
using NationalInstruments.InstrumentFramework.Converters;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    /// <summary>
    /// Table data column.
    /// </summary>
    [SuppressMessage("Microsoft.Exceptions", "CA1032:ImplementStandardExceptionConstructors", Justification = "Internally used data column.")]
    public class TableDataColumn : DataColumn
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TableDataColumn"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="localizedName">The localized name.</param>
        /// <param name="type">The type.</param>
        public TableDataColumn(XName name, string localizedName, Type type) : base(name, localizedName, type, false)
        {
            // This is the default comparer. TableColumnManager replaces it for string columns.
            Comparer = new NameComparer();
            IsInlineEditable = false;
            ApplicableGroups = new HashSet<string>();
        }

        /// <summary>
        /// Gets if inline edit is allowed. This can only be set for Table data objects.
        /// </summary>
        #pragma warning disable 1591
        public bool IsInlineEditable { get; internal set; }

        /// <summary>
        /// Gets or sets the available values.
        /// </summary>
        /// <value>
        /// The available values.
        /// </value>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Internally generated.")]
        public override IEnumerable<string> AvailableValues
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the applicable groups. Each one of these is a combo and checkbox.
        /// </summary>
        /// <value>
        /// The applicable groups.
        /// </value>

        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Internally generated.")]
        internal HashSet<string> ApplicableGroups { get; private set; }
        #pragma warning restore 1591
    }
}
