namespace SyroNor.Utility
{
    using System;

    internal class ConditionHelper
    {
        private readonly NetworkManager idDisposed;
        private readonly NetworkManager rootLock;

        internal ConditionHelper(NetworkManager e, NetworkManager x)
        {
            if (e.ExtractActivator)
            {
                throw new ArgumentException(PluginInfo.ExtractActivator(14249), PluginInfo.ExtractActivator(14292));
            }

            if (!x.ExtractActivator)
            {
                throw new ArgumentException(PluginInfo.ExtractActivator(14323), PluginInfo.ExtractActivator(14368));
            }

            idDisposed = e;
            rootLock = x;
        }

        internal NetworkManager ExtractActivator
        {
            get
            {
                return idDisposed;
            }
        }
        
        internal NetworkManager DetachIcon
        {
            get
            {
                return rootLock;
            }
        }
    }
}
