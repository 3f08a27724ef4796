/*
 * Builds the byte form that KeyValueStore.Serialize stores. Each Write appends one record encoded
 * as UTF-8 followed by the separator bytes. ToArray copies the stream once and then caches the
 * result.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace A
{
    class RecordWriter
    {
        internal MemoryStream stream;
        /// <summary>
        /// Once ToArray or SetBytes sets this, it is returned instead of the stream contents, so
        /// later Writes no longer appear in the result.
        /// </summary>
        internal byte[] cachedBytes;

        internal Byte[] buffer = new Byte[200];
        internal RecordWriter()
        {
            this.stream = new MemoryStream();
        }
        private static byte[] separatorBytes = Encoding.UTF8.GetBytes(RRU.hy);
        private static byte[] emptyMarkerBytes = Encoding.UTF8.GetBytes(AZU.D(16562));

        internal void Write(String value)
        {
            // Null is written as the separator alone, which Split reads back as null.
            if (value == null)
            {
                stream.Write(separatorBytes, 0, separatorBytes.Length);
                return;
            }
            // An empty string is written as the marker so that it differs from null.
            if (value.Length == 0)
            {
                stream.Write(emptyMarkerBytes, 0, emptyMarkerBytes.Length);
                stream.Write(separatorBytes, 0, separatorBytes.Length);
                return;
            }
            // A one-character value equal to the marker is swapped for the second marker, so it is
            // not read back as an empty string.
            if (value.Length == 1)
            {
                if (value == AZU.D(16562))
                {
                    value = AZU.D(16565);
                }
            }
            value = RRU.R(value);
            int byteCount = Encoding.UTF8.GetByteCount(value);
            // The buffer grows to the larger of the needed size and double its current size. A
            // 300-byte value against the initial 200 bytes gives a 400-byte buffer.
            if (byteCount > this.buffer.Length)
            {
                this.buffer = new byte[Math.Max(byteCount, this.buffer.Length * 2)];
            }
            int written = Encoding.UTF8.GetBytes(value, 0, value.Length, this.buffer, 0);
            stream.Write(this.buffer, 0, written);
            stream.Write(separatorBytes, 0, separatorBytes.Length);
        }

        internal byte[] ToArray()
        {
            if (cachedBytes != null)
            {
                return cachedBytes;
            }
            // If nothing has been written, this returns null rather than an empty array, and
            // nothing is cached.
            if (stream.Position == 0)
            {
                return null;
            }
            cachedBytes = stream.ToArray();
            return cachedBytes;
        }

        internal void SetBytes(byte[] data)
        {
            cachedBytes = data;
        }
    }
}
