// Stand-in for the driver layer's reading of a two-port S-parameter (Touchstone .s2p) file into a de-embedding table.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// Reads the S-parameters of a .s2p file.
    /// </summary>
    internal static class S2pFile
    {
        /// <summary>
        /// Reads each frequency in Hz with its S11, S21, S12 and S22. The option line sets the frequency unit (GHz
        /// when there is none) and the format of the pairs: MA magnitude and angle in degrees (the default), DB
        /// decibels and angle, or RI real and imaginary. A missing file throws <see cref="FileNotFoundException"/>.
        /// </summary>
        public static (double Frequency, Complex[] SParameters)[] Read(string path)
        {
            var unit = 1e9;
            var format = "MA";
            var rows = new List<(double, Complex[])>();
            foreach (var line in File.ReadAllLines(path).Select(line => line.Split('!')[0].Trim()).Where(line => line.Length > 0))
            {
                if (line.StartsWith("#", StringComparison.Ordinal))
                {
                    foreach (var option in line.Substring(1).Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(option => option.ToUpperInvariant()))
                    {
                        unit = option switch { "HZ" => 1, "KHZ" => 1e3, "MHZ" => 1e6, "GHZ" => 1e9, _ => unit };
                        format = option is "MA" or "DB" or "RI" ? option : format;
                    }

                    continue;
                }

                var values = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(value => double.Parse(value, CultureInfo.InvariantCulture)).ToArray();
                var sParameters = Enumerable.Range(0, 4).Select(index => (values[1 + (2 * index)], values[2 + (2 * index)])).Select(pair => format switch
                {
                    "RI" => new Complex(pair.Item1, pair.Item2),
                    "DB" => Complex.FromPolarCoordinates(Math.Pow(10, pair.Item1 / 20), pair.Item2 * Math.PI / 180),
                    _ => Complex.FromPolarCoordinates(pair.Item1, pair.Item2 * Math.PI / 180),
                }).ToArray();
                rows.Add((values[0] * unit, sParameters));
            }

            return rows.ToArray();
        }
    }
}
