using System;
using VectorDraw.Generics;

namespace talveRia
{
    /// <summary>
    /// Table names paired with the handles the writer gave them (block records, viewports).
    /// </summary>
    public class RecordList : vdArray<string[]>
    {
        public void AddItem(string name, string handle)
        {
            Add(new string[] { name, handle });
        }

        /// <summary>
        /// The handle written for the name (names compare without case); "" when the name is absent.
        /// </summary>
        public string FindHandleFromBlockTable(string name)
        {
            foreach (string[] item in this)
            {
                if (string.Equals(item[0], name, StringComparison.OrdinalIgnoreCase))
                    return item[1];
            }
            return "";
        }
    }

    /// <summary>
    /// An image definition reactor the writer owes to the OBJECTS section.
    /// </summary>
    public class ImageRecord
    {
        public string Handle;
        public string ImageHandle;
        public string DefName;
        public string FileName;

        public ImageRecord(string handle, string imageHandle, string defName, string fileName)
        {
            Handle = handle;
            ImageHandle = imageHandle;
            DefName = defName;
            FileName = fileName;
        }
    }

    public class ImageRecordList : vdArray<ImageRecord>
    {
    }
}

namespace talveRia.Converter
{
    internal static class NamespaceMarker
    {
    }
}
