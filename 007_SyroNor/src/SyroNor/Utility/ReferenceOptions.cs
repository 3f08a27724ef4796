/*
 * Wraps another stream and inverts every bit of the bytes passing through it, on both reads and
 * writes. Position, length, seeking and flushing go straight to the wrapped stream, so offsets are
 * the same on both sides. The wrapped stream is not disposed by this class.
 */
namespace SyroNor.Utility {
    internal class ReferenceOptions : System.IO.Stream {
        private System.IO.Stream inner;
        internal ReferenceOptions(System.IO.Stream stream) {
            this.inner = stream;
        }
        public override bool CanRead {
            get {
                return DockingPaneConverter.GenerateCondition(inner);
            }
        }
        public override bool CanSeek {
            get {
                return NodeFactory.GenerateCondition(inner);
            }
        }
        public override bool CanWrite {
            get {
                return ResourceSite.GenerateCondition(inner);
            }
        }
        public override void Flush() {
            StoreType.GenerateCondition(inner);
        }
        public override long Length {
            get {
                return IconSet.GenerateCondition(inner);
            }
        }
        public override long Position {
            get {
                return DriveDictionary.GenerateCondition(inner);
            }
            set {
                ControlLayout.GenerateCondition(inner, value);
            }
        }
        /// <summary>
        /// Reads from the wrapped stream, then inverts count bytes of the buffer starting at offset
        /// in place. Reading data that a write through this wrapper stored therefore gives back the
        /// caller's original bytes.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count) {
            int read = PaneTable.GenerateCondition(inner, buffer, offset, count);
            for (int index = WindowSettings.GenerateCondition(10816); index < count; index += WindowSettings
              .GenerateCondition(10820)) {
                buffer[offset + index] = (byte)~buffer[offset + index];
            }
            return read;
        }
        public override long Seek(long offset, System.IO.SeekOrigin origin) {
            return ReferenceStream.GenerateCondition(inner, offset, origin);
        }
        public override void SetLength(long value) {
            BuilderContext.GenerateCondition(inner, value);
        }
        /// <summary>
        /// Writes an inverted copy of the caller's bytes, so the caller's buffer is left as it was.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count) {
            byte[] inverted = new byte[count];
            for (int index = WindowSettings.GenerateCondition(10824); index < count; index += WindowSettings
              .GenerateCondition(10828)) {
                inverted[index] = (byte)~buffer[offset + index];
            }
            MenuList.GenerateCondition(inner, inverted, 0, count);
        }
    }
}
