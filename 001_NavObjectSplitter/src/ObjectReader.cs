/*
 * Reads a NAV object text file line by line and cuts it into NavObject instances, one per
 * ReadNextObject call. The configured header patterns mark where each object starts. Open must
 * succeed before any reading, because it creates the stream, the reader and the buffer. The header
 * line that ends one object is kept as the start of the next one. Once the file is exhausted, the
 * method returns null.
 */
using System;
using System.IO;
using System.Text;
using System.Globalization;

namespace NavObjectSplitter
{
    internal class ObjectReader : IDisposable
    {
        /// <summary>
        /// The current culture's OEM code page is the default; because byte-order-mark detection is
        /// on, a BOM in the file overrides it.
        /// </summary>
        private static Encoding encoding = Encoding.GetEncoding(CultureInfo.CurrentCulture.TextInfo.OEMCodePage);
        private FileStream stream;
        private TextReader reader;
        private StringBuilder objectText;
        /// <summary>
        /// Set when the first header line is seen. It stays set across calls until the end of the
        /// file resets it.
        /// </summary>
        private bool hasObjectTag = false;
        private bool metadataOnly;
        public long TotalBytes { get; private set; }
        public long CurrentPosition { get; private set; }
        public string Filename { get; set; }
        public Configuration Config { get; private set;  }

        public ObjectReader(Configuration configuration) : this(configuration, false) { }

        public ObjectReader(Configuration configuration, bool metadataOnly)
        {
            Config = configuration;
            this.metadataOnly = metadataOnly;
        }

        void IDisposable.Dispose() { Close(); }

        public bool Open(string filename)
        {
            Filename = filename;
            return Open();
        }

        /// <summary>
        /// A missing file throws FileNotFoundException, while any other failure during opening is
        /// caught and returns false.
        /// </summary>
        public bool Open()
        {
            // Test for valid file
            if (!File.Exists(Filename))
            {
                throw new FileNotFoundException(string.Format(Resource.SourceFileNotFoundException, Filename));
            }
            try
            {
                stream = File.OpenRead(Filename);
                reader = new ObjectFileReader(stream, encoding, true);
                TotalBytes = stream.Length;
                objectText = new StringBuilder(65535);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void Close()
        {
            if (reader != null)
            {
                reader.Close();
                reader = null;
            }
            if (stream != null)
            {
                stream.Close();
                stream = null;
            }
        }

        public NavObject ReadNextObject()
        {
            string line;
            // Counts the lines read since the last header within this call; it is used only for
            // the 100-line check below.
            int lineNumber = 0;
            while ((line = reader.ReadLine()) != null)
            {
                lineNumber++;
                if (NavObject.IsRegexMatch(line, Config.ObjectRegularExpressions))
                {
                    lineNumber = 0;
                    // Before the file's first header there is nothing to return yet: lines ahead
                    // of it stay in the buffer and belong to the first object.
                    if (hasObjectTag && objectText.Length > 0)
                    {
                        // The buffer holds the previous object. The current header line starts a
                        // fresh buffer, so it becomes the first line of the object returned by the
                        // next call.
                        NavObject navObject = new NavObject(objectText.ToString(), Config, metadataOnly);
                        navObject.Filename = Filename;
                        objectText = new StringBuilder(65535);
                        objectText.Append(line).Append("\r\n");
                        // stream.Position includes bytes the StreamReader has already buffered, so
                        // it can be ahead of the lines actually returned.
                        CurrentPosition = stream.Position;
                        return navObject;
                    }
                    hasObjectTag = true;
                }
                // NAV object text ends its lines with CRLF, whatever the platform's line break.
                objectText.Append(line).Append("\r\n");

                if (lineNumber > 100 && !hasObjectTag)
                {
                    throw new NavObjectSplitterException(string.Format(CultureInfo.CurrentCulture, Resource.TextParsingError, objectText.ToString().Substring(0, objectText.Length < 250 ? objectText.Length : 250)));
                }

            }
            if (objectText.Length > 0) // should be last object
            {
                NavObject navObject = new NavObject(objectText.ToString(), Config, metadataOnly);
                // A final block that yields no object id is treated as unparsable text.
                if (navObject.ObjectId == 0)
                {
                    throw new NavObjectSplitterException(string.Format(CultureInfo.CurrentCulture, Resource.TextParsingError, objectText.ToString().Substring(0, objectText.Length < 250 ? objectText.Length : 250)));
                }
                navObject.Filename = Filename;
                objectText = new StringBuilder(65535);
                CurrentPosition = stream.Position;
                return navObject;
            }
            // Reached only when the buffer is empty at end of file, that is, on the call after the
            // last object was returned.
            hasObjectTag = false;
            return null;
        }
    }
}
