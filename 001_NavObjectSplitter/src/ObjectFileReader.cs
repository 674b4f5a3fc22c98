/*
 * StreamReader subclass whose ReadLine simply defers to the base; the encoding and byte-order-mark
 * detection settings are passed straight through.
 */
using System.IO;
using System.Text;

namespace NavObjectSplitter
{
    public class ObjectFileReader : StreamReader
    {
        public ObjectFileReader(Stream stream, Encoding encoding, bool detectEncodingFromByteOrderMarks) : base(stream, encoding, detectEncodingFromByteOrderMarks) 
        {
        }

        public override string ReadLine()
        {
            return base.ReadLine();
        }
    }
}
