using System;

namespace SyroNor.Utility
{
    class MethodConverter : EventArgs
    {
        internal byte[] idDisposed;

        internal bool da;

        // Methods
        internal MethodConverter(byte[] value)
        {
            this.da = false;
            this.idDisposed = value;
        }

        public byte[] Data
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

        public bool Cancel
        {
            get
            {
                return this.da;
            }
            set
            {
                this.da = value;
            }
        }
    }
}
