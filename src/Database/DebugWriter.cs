/*
 * A TextWriter that collects written characters in a StringBuilder and empties it once it holds
 * BufferSize characters, and also on WriteLine, Flush and disposal. The context installs it as its
 * LINQ to SQL Log.
 */
using System.IO;
using System.Text;

namespace Memory4Fun.Database
{
    public class DebugWriter : TextWriter
    {
        const int DefaultBufferSize = 256;

        StringBuilder _buffer;

        public DebugWriter()
        {
            BufferSize = DefaultBufferSize;
            _buffer = new StringBuilder(BufferSize);
        }

        public int BufferSize { get; private set; }

        public override Encoding Encoding
        {
            get { return Encoding.UTF8; }
        }

        public override void Write(char value)
        {
            _buffer.Append(value);

            // With the default size of 256, the 256th appended character triggers Flush, which
            // clears the buffer back to empty.
            if (_buffer.Length >= BufferSize)
                Flush();
        }

        public override void WriteLine(string value)
        {
            Flush();

            using (StringReader reader = new StringReader(value))
            {
                string line;
                do
                {
                    // ReadLine returns null after the last line, which ends the loop.
                    line = reader.ReadLine();
                } while (line != null);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Flush();
        }

        public override void Flush()
        {
            if (_buffer.Length > 0)
            {
                _buffer.Clear();
            }
        }
    }
}
