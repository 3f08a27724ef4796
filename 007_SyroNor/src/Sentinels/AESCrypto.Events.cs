using System;
using System.Security.Cryptography;

namespace Sentinels {
    #region Event Definitions
    /// <summary>
    /// Carries a key and IV to handlers; the arrays are stored by reference, so a handler that
    /// edits their contents changes what the raiser sees.
    /// </summary>
    internal class KeyMaterialEventArgs  : EventArgs {

        internal byte[] KeyBytes;
        internal byte[] IvBytes;

        internal bool ValidatedFlag = false;
        internal bool CompletedFlag = false;

        internal KeyMaterialEventArgs ( byte[] key, byte[] iv ){
            this.KeyBytes = key;
            this.IvBytes = iv;
        }

        /// <summary>
        /// Starts false; only a handler can set it, so a raiser with no subscribers sees it unset.
        /// </summary>
        public bool Validated

        {
            get { return ValidatedFlag; }
            set { ValidatedFlag = value; }
        }

        /// <summary>
        /// Read-only property, but the public array can still be modified in place.
        /// </summary>
        public byte[] Key
        {
            get { return KeyBytes; }
        }

        public byte[] Iv
        {
            get { return IvBytes; }
        }

        public bool Completed

        {
            get { return CompletedFlag; }
            set { CompletedFlag = value; }
        }
    }

        /// <summary>
        /// Payload is settable, so a handler may substitute a different array, including null.
        /// </summary>
        internal class PayloadEventArgs : EventArgs {

        internal byte[] PayloadBytes;

        internal bool CompletedFlag = false;

        internal PayloadEventArgs ( byte[] payload ){
            this.PayloadBytes = payload;
        }

        public byte[] Payload

        {
            get { return PayloadBytes; }
            set { PayloadBytes = value; }
        }

        public bool Completed

        {
            get { return CompletedFlag; }
            set { CompletedFlag = value; }
        }
    }

        /// <summary>
        /// Same shape as PayloadEventArgs; Data may likewise be replaced or nulled by a handler.
        /// </summary>
        internal class BufferEventArgs : EventArgs {

        internal byte[] DataBytes;

        internal bool CompletedFlag = false;

        internal BufferEventArgs ( byte[] data ){
            this.DataBytes = data;
        }

        public byte[] Data

        {
            get { return DataBytes; }
            set { DataBytes = value; }
        }

        public bool Completed

        {
            get { return CompletedFlag; }
            set { CompletedFlag = value; }
        }
    }
    #endregion

}
