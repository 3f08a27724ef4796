/*
 * Holds one license entry: a key, registration and code-request times set by the constructor, an
 * id assigned later by the creator, and an optional property table. Properties creates its
 * Hashtable on first read, so HasProperties reads the field directly and reports false both when
 * no table exists and when it is empty, without allocating one.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace SyroNor.Utility
{
    internal class LicenseGroup
    {
        
        /// <summary>
        /// Left null by the constructor; LicensePackage.Load gives each loaded group a new GUID,
        /// while groups made by UpdateGroup keep null.
        /// </summary>
        internal string id;
        internal DateTime registered;
        internal DateTime codeRequested;
        internal string key;
        internal Hashtable properties;
        
        internal LicenseGroup(string key, DateTime registered, DateTime codeRequested)
        {
            this.key = key;
            this.registered = registered;
            this.codeRequested = codeRequested;
        }

        public string Id
        {
            get { return this.id; }
        }

        public DateTime Registered
        {
            get { return this.registered; }
        }

        public DateTime CodeRequested
        {
            get { return this.codeRequested; }
        }

        public string Key
        {
            get { return this.key; }
        }

        public IDictionary Properties
        {
            get
            {
                if(this.properties == null)
                {
                    this.properties = new Hashtable();
                }
                return this.properties;
            }
        }

        internal bool HasProperties
        {
            get 
            {
                if(this.properties != null)
                    return this.properties.Count > 0;
                return false;
            }
        }
    }
}
