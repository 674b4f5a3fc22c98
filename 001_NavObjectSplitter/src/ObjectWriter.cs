/*
 * Writes NavObject text to a file using the current culture's OEM code page, the same default
 * encoding ObjectReader uses. OpenWrite must succeed before WriteObject is called. Close releases
 * the file, and Dispose calls it as well.
 */
using System;
using System.IO;
using System.Text;
using System.Globalization;

namespace NavObjectSplitter
{
    internal class ObjectWriter : IDisposable
    {
        private static Encoding encoding = Encoding.GetEncoding(CultureInfo.CurrentCulture.TextInfo.OEMCodePage);
        private TextWriter writer;

        public long TotalBytes { get; private set; }
        
        public long CurrentPosition { get; private set; }

        public string Filename { get; set; }

        public Configuration Config { get; private set; }

        public ObjectWriter(Configuration configuration)
        {
            Config = configuration;
        }
            
        void IDisposable.Dispose() { Close(); }

        public bool OpenWrite(string filename, bool allowOverwrite)
        {
            Filename = filename;
            return OpenWrite(allowOverwrite);
        }

        /// <summary>
        /// If the file already exists and allowOverwrite is false, the file is left untouched and
        /// false is returned; otherwise it is deleted first. Any exception during these steps also
        /// yields false.
        /// </summary>
        public bool OpenWrite(bool allowOverwrite)
        {
            try
            {
                // Check file exist
                if (File.Exists(Filename))
                {
                    if (!allowOverwrite)
                    {
                        return false;
                    }
                    File.Delete(Filename);
                }
                writer = new StreamWriter(Filename, false, encoding);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void Close()
        {
            if (writer != null)
            {
                writer.Close();
                writer = null;
            }
        }

        /// <summary>
        /// Writes ObjectText as-is with no separator; this relies on each object's text ending in
        /// the CRLF that ObjectReader appends to every line.
        /// </summary>
        public void WriteObject(NavObject navObject)
        {
            writer.Write(navObject.ObjectText);
        }
    }
}
