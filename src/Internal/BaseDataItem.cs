/*
 * Holds the state shared by every exported data item: source name, optional parent, visibility
 * flag and a list of key/value annotations. Subclasses supply Accept to route themselves to a
 * visitor.
 */
namespace NationalInstruments.InstrumentFramework.RFSigAn.Internal
{
    using System.Collections.Generic;
    using System.Linq;

    internal abstract class BaseDataItem : IDataItem
    {
        protected BaseDataItem(string source, IDataItem parent = null)
        {
            Source = source;
            Annotations = new List<KeyValuePair<AnnotationKey, string>>();
            Parent = parent;
            // New items start visible, so the visible-only filters keep them unless something
            // clears the flag.
            IsVisible = true;
        }

        public IDataItem Parent { get; private set; }

        public string Source { get; private set; }

        public IList<KeyValuePair<AnnotationKey, string>> Annotations { get; private set; }

        public bool IsVisible { get; set; }

        public abstract void Accept(ICaptureDataVisitor captureDataVisitor);

        public string GetAnnotation(AnnotationKey annotationKey, string defaultValue)
        {
            // When no key matches, FirstOrDefault returns a default pair whose Value is null, so
            // the default is used; a matching annotation stored as null also yields the default.
            // If a key appears more than once, the first entry wins.
            return Annotations.FirstOrDefault(a => a.Key.Equals(annotationKey)).Value ?? defaultValue;
        }
    }
}
