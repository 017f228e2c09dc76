// Stand-in for the host TDMS library's file; it writes a real TDMS file (lead-in, metadata, raw data).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace NationalInstruments.Tdms
{
    /// <summary>
    /// A TDMS file. Groups, channels, properties and data are kept in memory; Save and Dispose
    /// write them as one segment that replaces the file content.
    /// </summary>
    public sealed class TdmsFile : IDisposable
    {
        private const uint TocMetaData = 1u << 1;
        private const uint TocNewObjectList = 1u << 2;
        private const uint TocRawData = 1u << 3;
        private const uint NoRawData = 0xFFFFFFFF;
        private const uint RawDataIndexLength = 20;

        private readonly FileStream stream;
        private readonly TdmsFileFormat fileFormat;
        private readonly List<TdmsChannelGroup> groups = new List<TdmsChannelGroup>();

        /// <summary>
        /// Creates, or replaces, the file at the path.
        /// </summary>
        public TdmsFile(string path, TdmsFileOptions options)
        {
            this.fileFormat = options.FileFormat;
            this.stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
        }

        /// <summary>
        /// Adds a channel group to the file.
        /// </summary>
        public TdmsChannelGroup AddChannelGroup(string name)
        {
            var group = new TdmsChannelGroup(name);
            this.groups.Add(group);
            return group;
        }

        /// <summary>
        /// Writes everything added so far to the file.
        /// </summary>
        public void Save()
        {
            using var metadata = new MemoryStream();
            using var rawData = new MemoryStream();
            using (var metadataWriter = new BinaryWriter(metadata, Encoding.UTF8, true))
            using (var rawDataWriter = new BinaryWriter(rawData, Encoding.UTF8, true))
            {
                int objectCount = 1 + this.groups.Count;
                this.groups.ForEach(group => objectCount += group.Channels.Count);
                metadataWriter.Write((uint)objectCount);
                WriteObjectWithoutData(metadataWriter, "/");
                foreach (TdmsChannelGroup group in this.groups)
                {
                    string groupPath = "/" + QuoteName(group.Name);
                    WriteObjectWithoutData(metadataWriter, groupPath);
                    foreach (TdmsChannel channel in group.Channels)
                    {
                        WriteString(metadataWriter, groupPath + "/" + QuoteName(channel.Name));
                        if (channel.Data.Count == 0)
                        {
                            metadataWriter.Write(NoRawData);
                        }
                        else
                        {
                            // Raw data index: its length, data type, dimension and value count.
                            metadataWriter.Write(RawDataIndexLength);
                            metadataWriter.Write((uint)channel.DataType);
                            metadataWriter.Write(1u);
                            metadataWriter.Write((ulong)channel.Data.Count);
                            channel.Data.ForEach(rawDataWriter.Write);
                        }

                        metadataWriter.Write((uint)channel.Properties.Count);
                        channel.Properties.ForEach(property => WriteProperty(metadataWriter, property));
                    }
                }
            }

            this.stream.SetLength(0);
            using (var writer = new BinaryWriter(this.stream, Encoding.UTF8, true))
            {
                writer.Write(Encoding.ASCII.GetBytes("TDSm"));
                writer.Write(TocMetaData | TocNewObjectList | (rawData.Length == 0 ? 0 : TocRawData));
                writer.Write((uint)this.fileFormat);
                writer.Write((ulong)(metadata.Length + rawData.Length));
                writer.Write((ulong)metadata.Length);
                writer.Write(metadata.GetBuffer(), 0, (int)metadata.Length);
                writer.Write(rawData.GetBuffer(), 0, (int)rawData.Length);
            }

            this.stream.Flush();
        }

        /// <summary>
        /// Saves the file and closes it.
        /// </summary>
        public void Dispose()
        {
            this.Save();
            this.stream.Dispose();
        }

        /// <summary>
        /// Writes an object that has no raw data and no properties.
        /// </summary>
        private static void WriteObjectWithoutData(BinaryWriter writer, string path)
        {
            WriteString(writer, path);
            writer.Write(NoRawData);
            writer.Write(0u);
        }

        private static void WriteProperty(BinaryWriter writer, TdmsProperty property)
        {
            WriteString(writer, property.Name);
            writer.Write((uint)property.DataType);
            if (property.DataType == TdmsPropertyDataType.String)
            {
                WriteString(writer, Convert.ToString(property.Value));
            }
            else
            {
                writer.Write(Convert.ToDouble(property.Value));
            }
        }

        private static void WriteString(BinaryWriter writer, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            writer.Write((uint)bytes.Length);
            writer.Write(bytes);
        }

        /// <summary>
        /// Puts a name in single quotes and doubles the quotes inside it.
        /// </summary>
        private static string QuoteName(string name)
        {
            return "'" + name.Replace("'", "''") + "'";
        }
    }
}
