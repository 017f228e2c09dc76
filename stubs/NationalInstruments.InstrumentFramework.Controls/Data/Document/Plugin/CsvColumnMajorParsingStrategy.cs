// Stand-in for the host framework's CSV strategy that reads each column as one array.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace NationalInstruments.InstrumentFramework.Document.Plugin
{
    /// <summary>
    /// Reads CSV text column by column: column j of every row goes into array j. Empty cells are
    /// skipped, so a column can come out shorter than the others.
    /// </summary>
    /// <typeparam name="T">The type of the values.</typeparam>
    public class CsvColumnMajorParsingStrategy<T>
    {
        private readonly TryParseDataItem tryParseDataItem;
        private readonly string delimiter;

        /// <summary>
        /// Creates a strategy that separates cells with the list separator of the current culture.
        /// </summary>
        public CsvColumnMajorParsingStrategy(TryParseDataItem tryParseDataItem)
            : this(tryParseDataItem, CultureInfo.CurrentCulture.TextInfo.ListSeparator)
        {
        }

        /// <summary>
        /// Creates a strategy that separates cells with the given delimiter.
        /// </summary>
        public CsvColumnMajorParsingStrategy(TryParseDataItem tryParseDataItem, string delimiter)
        {
            this.tryParseDataItem = tryParseDataItem;
            this.delimiter = delimiter;
        }

        /// <summary>
        /// Parses the text of one cell and tells whether it could.
        /// </summary>
        public delegate bool TryParseDataItem(string text, out T value);

        /// <summary>
        /// Returns one array per column of the lines; blank lines are skipped.
        /// </summary>
        internal IEnumerable<T[]> Parse(IEnumerable<string> lines)
        {
            var columns = new List<List<T>>();
            int lineNumber = 0;
            foreach (string line in lines)
            {
                lineNumber++;
                if (string.IsNullOrWhiteSpace(line))
                {
                    continue;
                }

                string[] cells = line.Split(this.delimiter);
                for (int column = 0; column < cells.Length; column++)
                {
                    string cell = cells[column].Trim();
                    if (cell.Length == 0)
                    {
                        continue;
                    }

                    if (!this.tryParseDataItem(cell, out T value))
                    {
                        throw new InvalidFileException($"The value '{cell}' in line {lineNumber}, column {column + 1} cannot be read.");
                    }

                    while (columns.Count <= column)
                    {
                        columns.Add(new List<T>());
                    }

                    columns[column].Add(value);
                }
            }

            return columns.Select(column => column.ToArray()).ToArray();
        }
    }
}
