// Stand-in for the driver layer's reading of a raw IQ file: the TDMS form that the plug-in's raw IQ capture writes,
// one segment whose group 'waveforms' has the channel 'Channel 0' of interleaved I and Q values and its 'dt'.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using NationalInstruments.Tdms;

namespace NationalInstruments.InstrumentFramework.RFSigAn.Driver
{
    /// <summary>
    /// Reads the IQ record of a raw IQ capture file.
    /// </summary>
    internal static class TdmsIQFile
    {
        private const string ChannelPath = "/'waveforms'/'Channel 0'";
        private const uint NoRawData = 0xFFFFFFFF;

        /// <summary>
        /// Reads the IQ record, timed by the channel's sample interval; false when the file is missing or is not such
        /// a file.
        /// </summary>
        public static bool TryRead(string path, out ComplexWaveform<ComplexSingle> record)
        {
            record = null;
            if (!File.Exists(path))
            {
                return false;
            }

            try
            {
                using var reader = new BinaryReader(File.OpenRead(path), Encoding.UTF8);
                if (Encoding.ASCII.GetString(reader.ReadBytes(4)) != "TDSm")
                {
                    return false;
                }

                // The rest of the lead-in: table of contents, version, and the offsets of the next segment and of the
                // raw data, which follows the metadata.
                reader.ReadBytes(24);
                string ReadString() => Encoding.UTF8.GetString(reader.ReadBytes((int)reader.ReadUInt32()));

                // The raw data holds each channel's single-precision values in the order of the objects.
                var valuesBefore = 0L;
                var values = 0L;
                var sampleInterval = double.NaN;
                for (var count = reader.ReadUInt32(); count > 0; count--)
                {
                    var objectPath = ReadString();
                    var valueCount = 0L;
                    if (reader.ReadUInt32() != NoRawData)
                    {
                        reader.ReadBytes(8);
                        valueCount = (long)reader.ReadUInt64();
                    }

                    var properties = new Dictionary<string, object>();
                    for (var propertyCount = reader.ReadUInt32(); propertyCount > 0; propertyCount--)
                    {
                        var name = ReadString();
                        properties[name] = reader.ReadUInt32() == (uint)TdmsPropertyDataType.String ? ReadString() : reader.ReadDouble();
                    }

                    if (objectPath == ChannelPath)
                    {
                        values = valueCount;
                        sampleInterval = properties.TryGetValue("dt", out var dt) ? (double)dt : double.NaN;
                    }
                    else if (values == 0)
                    {
                        valuesBefore += valueCount;
                    }
                }

                if (values == 0 || double.IsNaN(sampleInterval))
                {
                    return false;
                }

                reader.BaseStream.Seek(valuesBefore * sizeof(float), SeekOrigin.Current);
                var samples = Enumerable.Range(0, (int)(values / 2)).Select(_ => new ComplexSingle(reader.ReadSingle(), reader.ReadSingle())).ToArray();
                record = ComplexWaveform<ComplexSingle>.FromArray1D(samples);
                record.PrecisionTiming = PrecisionWaveformTiming.CreateWithRegularInterval(
                    new PrecisionTimeSpan(sampleInterval),
                    new PrecisionDateTime(DateTime.Now),
                    new PrecisionTimeSpan(0));
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
