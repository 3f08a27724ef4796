namespace SyroNor.Core.Monitoring {
    internal sealed class ActionProvider {
        /// <summary>
        /// The class is sealed, so the protected part of the modifier opens no extra access path.
        /// </summary>
        protected internal static readonly ActionProvider timerInitialized;
    }
}
