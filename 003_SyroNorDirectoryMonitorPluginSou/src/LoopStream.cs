namespace SyroNor.DirectoryMonitor.Plugin.Sounds
{
    using NAudio.Wave;

    /// <summary>
    /// Plays its source stream over and over: at the end it starts again from the beginning.
    /// </summary>
    internal sealed class LoopStream : WaveStream
    {
        private readonly WaveStream sourceStream;

        public LoopStream(WaveStream sourceStream)
        {
            this.sourceStream = sourceStream;
        }

        public override WaveFormat WaveFormat
        {
            get { return this.sourceStream.WaveFormat; }
        }

        public override long Length
        {
            get { return this.sourceStream.Length; }
        }

        public override long Position
        {
            get { return this.sourceStream.Position; }
            set { this.sourceStream.Position = value; }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int totalBytesRead = 0;
            while (totalBytesRead < count)
            {
                int bytesRead = this.sourceStream.Read(buffer, offset + totalBytesRead, count - totalBytesRead);
                if (bytesRead == 0)
                {
                    if (this.sourceStream.Position == 0)
                    {
                        break;
                    }

                    this.sourceStream.Position = 0;
                }

                totalBytesRead += bytesRead;
            }

            return totalBytesRead;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.sourceStream.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
