using System;

namespace SyroNor.Utility
{
    class AddinService : EventArgs
    {
        internal byte[] cu;
        internal bool idDisposed;
        internal byte[] rootLock;
        internal bool cv;
        internal AddinService(byte[] securitySettings, byte[] customLowerSecuritySettings)
        {
            this.idDisposed = false;
            this.cv = false;
            this.cu = securitySettings;
            this.rootLock = customLowerSecuritySettings;
        }

        public bool AlwaysGlobal
        {
            get
            {
                return this.idDisposed;
            }
            set
            {
                this.idDisposed = value;
            }
        }

        public byte[] SecurityLevel
        {
            get
            {
                return this.cu;
            }
        }

        public byte[] LowerSecurityLevel
        {
            get
            {
                return this.rootLock;
            }
        }

        public bool ResetNeeded
        {
            get
            {
                return this.cv;
            }
            set
            {
                this.cv = value;
            }
        }
    }
}
