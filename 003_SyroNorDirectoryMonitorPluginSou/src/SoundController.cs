namespace SyroNor.DirectoryMonitor.Plugin.Sounds
{
    using System;
    using NAudio.Wave;
    using SyroNor.Core.Logging;
    using SyroNor.DirectoryMonitor.Plugin.Sounds.Properties;

    /// <summary>
    /// Plays a sound file (any format NAudio reads) once or in a loop on the wave output device;
    /// the settings view uses it to try a sound. Without an output device (winmm is Windows only)
    /// it reports that and plays nothing.
    /// </summary>
    internal sealed class SoundController : IDisposable
    {
        private IWavePlayer wavePlayer;
        private WaveStream waveStream;

        /// <summary>
        /// Starts playing the file, stopping any sound that still plays.
        /// </summary>
        /// <returns>true when the sound started</returns>
        public bool Play(string soundFilePath, bool loop)
        {
            this.Stop();
            try
            {
                WaveStream reader = new AudioFileReader(soundFilePath);
                this.waveStream = loop ? new LoopStream(reader) : reader;
                this.wavePlayer = new WaveOutEvent();
                this.wavePlayer.Init(this.waveStream);
                this.wavePlayer.Play();
                return true;
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException || ex is System.IO.IOException || ex is InvalidOperationException || ex is FormatException || ex is NAudio.MmException || ex is UnauthorizedAccessException)
            {
                Log.Warn(ex, Resources.COULD_NOT_PLAY_SOUND, soundFilePath);
                this.Stop();
                return false;
            }
        }

        /// <summary>
        /// Stops the sound and frees the device and the file.
        /// </summary>
        public void Stop()
        {
            if (this.wavePlayer != null)
            {
                try
                {
                    this.wavePlayer.Stop();
                }
                catch (DllNotFoundException)
                {
                }

                this.wavePlayer.Dispose();
                this.wavePlayer = null;
            }

            if (this.waveStream != null)
            {
                this.waveStream.Dispose();
                this.waveStream = null;
            }
        }

        public void Dispose()
        {
            this.Stop();
        }
    }
}
