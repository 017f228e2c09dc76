// Stand-in for the host table control's base column.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;

namespace NationalInstruments.Controls.Tables.Model
{
    /// <summary>
    /// A table column with a name, a value type and its editing, sorting and sizing settings.
    /// </summary>
    public abstract class DataColumn : IDataColumn
    {
        /// <summary>
        /// Creates a column for values of the given type.
        /// </summary>
        protected DataColumn(XName name, string localizedName, Type type, bool isReadOnly)
        {
            this.Name = name;
            this.LocalizedName = localizedName;
            this.DefaultValue = type.IsValueType ? Activator.CreateInstance(type) : null;
            this.IsReadOnly = isReadOnly;
            this.IsSortable = true;
        }

        /// <summary>
        /// Gets the name that identifies the column.
        /// </summary>
        public XName Name { get; }

        /// <summary>
        /// Gets the name shown in the column header.
        /// </summary>
        public string LocalizedName { get; }

        /// <summary>
        /// Gets the default value of the column's value type.
        /// </summary>
        public object DefaultValue { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the cells of this column cannot be edited.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the table can be sorted by this column.
        /// </summary>
        public bool IsSortable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the column's values update continuously.
        /// </summary>
        public bool LiveDataColumn { get; set; }

        /// <summary>
        /// Gets or sets the share of the table width the column takes.
        /// </summary>
        public double Weight { get; set; }

        /// <summary>
        /// Gets or sets the comparer used to sort by this column.
        /// </summary>
        public IComparer Comparer { get; set; }

        /// <summary>
        /// Gets or sets the values a cell of this column can be set to.
        /// </summary>
        public virtual IEnumerable<string> AvailableValues { get; set; }
    }
}
