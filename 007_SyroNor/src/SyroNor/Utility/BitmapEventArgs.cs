using System.Windows.Forms;
using System.Web;
using System.Web.Caching ;
using System.Drawing.Imaging;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Security.Principal;
using System.ServiceProcess ;
using System.Xml.XPath;
using System.Xml.Xsl;

using SyroNor.Core.Logging;

namespace SyroNor.Utility
{
    /// <summary>
    /// Wraps a stream and inverts bytes at spaced positions on write and on read; every other
    /// member delegates to the inner stream.
    /// </summary>
    internal class BitmapEventArgs : Stream
    {
        Stream innerStream;

        internal BitmapEventArgs(Stream stream)
        {
            innerStream = stream;
        }

        public override bool CanRead
        {
            get { return DockingPaneHelper.ExtractActivator(innerStream); }
        }

        public override bool CanSeek
        {
            get { return DomainScope.ExtractActivator(innerStream); }
        }

        public override bool CanWrite
        {
            get { return MemoryService.ExtractActivator(innerStream); }
        }

        public override void Flush()
        {
            ActionDictionary.ExtractActivator(innerStream);
        }

        public override long Length
        {
            get { return AssistantFactory.ExtractActivator(innerStream); }
        }

        public override long Position
        {
            get
            {
                return VectorDictionary.ExtractActivator(innerStream);
            }
            set
            {
                TextFileType.ExtractActivator(innerStream, value);
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int n = AssemblyCollection.ExtractActivator(innerStream, buffer, offset, count);
            // Positions count from the start of this call's buffer, not from the stream position.
            // Data comes back intact only when reads cover the same spans as the writes that
            // produced it. Bitwise NOT is its own inverse, so inverting twice restores the byte.
            for (int i = StreamLoader.ExtractActivator(11208); i < count; i += StreamLoader.ExtractActivator(11212))
            {
                buffer[offset + i] = (byte)~buffer[offset + i];
            }
            return n;
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return BuilderToken.ExtractActivator(innerStream, offset, origin);
        }

        public override void SetLength(long value)
        {
            ViewEventArgs.ExtractActivator(innerStream, value);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            // An inverted copy is written, so the caller's buffer is left as it was.
            byte[] inverted = new byte[count];
            for (int i = StreamLoader.ExtractActivator(11216); i < count; i += StreamLoader.ExtractActivator(11220))
            {
                inverted[i] = (byte)~buffer[offset + i];
            }


            Line.ExtractActivator(innerStream, inverted, 0, count);
        }
    }
}
