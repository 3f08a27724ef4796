namespace SyroNor.Core.Monitoring {
    using System.Timers;

    internal sealed class BuilderFactory {
        /// <summary>
        /// Keeping one handler instance lets a later -= on Timer.Elapsed remove the same delegate.
        /// </summary>
        internal static ElapsedEventHandler timerInitialized;
    }
}
