namespace SyroNor.Utility
{
    internal class NetworkManager : NetworkInvoker
    {
        private readonly bool idDisposed;

        internal NetworkManager(bool e)
        {
            idDisposed = e;
        }

        internal bool ExtractActivator
        {
            get
            {
                return idDisposed;
            }
        }
    }
}
