// Stand-in for the host's nine-grid image data, read from an XML resource.
using System;
using System.IO;
using System.Windows;
using System.Xml.Linq;

namespace NationalInstruments.Core
{
    /// <summary>
    /// A nine-grid image described by an XML resource, and how it is aligned where it is placed.
    /// </summary>
    public sealed class NineGridData
    {
        private NineGridData()
        {
        }

        /// <summary>
        /// How the image is aligned horizontally.
        /// </summary>
        public HorizontalAlignment HorizontalAlignment { get; set; }

        /// <summary>
        /// How the image is aligned vertically.
        /// </summary>
        public VerticalAlignment VerticalAlignment { get; set; }

        /// <summary>
        /// Reads the nine-grid XML resource at <paramref name="uri"/>; returns null when there is no such resource.
        /// </summary>
        public static NineGridData FromUri(Uri uri)
        {
            try
            {
                var resource = Application.GetResourceStream(uri);
                if (resource == null)
                {
                    return null;
                }

                using (var stream = resource.Stream)
                {
                    XDocument.Load(stream);
                }
            }
            catch (IOException)
            {
                return null;
            }

            return new NineGridData();
        }
    }
}
