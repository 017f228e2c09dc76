// Stand-in for the host framework's CSV parser of files and text.
using System;
using System.Collections.Generic;
using System.IO;

namespace NationalInstruments.InstrumentFramework.Document.Plugin
{
    /// <summary>
    /// Parses CSV files and CSV text with a parsing strategy.
    /// </summary>
    /// <typeparam name="T">The type of the values.</typeparam>
    public class CsvParser<T>
    {
        private readonly CsvColumnMajorParsingStrategy<T> parsingStrategy;

        /// <summary>
        /// Creates a parser that uses the strategy.
        /// </summary>
        public CsvParser(CsvColumnMajorParsingStrategy<T> parsingStrategy)
        {
            this.parsingStrategy = parsingStrategy;
        }

        /// <summary>
        /// Parses the file at the location.
        /// </summary>
        public IEnumerable<T[]> Parse(Uri filePath)
        {
            return this.parsingStrategy.Parse(File.ReadLines(filePath.LocalPath));
        }

        /// <summary>
        /// Parses CSV text.
        /// </summary>
        public IEnumerable<T[]> Parse(string content)
        {
            return this.parsingStrategy.Parse(content.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None));
        }
    }
}
