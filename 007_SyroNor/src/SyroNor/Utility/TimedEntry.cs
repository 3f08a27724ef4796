/*
 * Holds a named entry with start and end times, an optional id and an attribute table that is
 * created only when first read. HasAttributes lets callers test for content without creating the
 * table.
 */
using System;
using System.Collections;

namespace SyroNor.Utility
{
    internal class TimedEntry
    {
        // Fields
        internal string id;
        internal DateTime startTime;
        internal DateTime endTime;
        internal string name;
        /// <summary>
        /// Stays null until the Attributes getter runs, so entries that never use attributes hold
        /// no table.
        /// </summary>
        internal Hashtable attributes;

        // Methods
        internal TimedEntry(string name, DateTime start, DateTime end)
        {
            this.name = name;
            this.startTime = start;
            this.endTime = end;
        }

        // Properties
        public DateTime StartTime
        {
            get
            {
                return this.startTime;
            }
        }

        public IDictionary Attributes
        {
            get
            {
                if (this.attributes == null)
                {
                    this.attributes = new Hashtable();
                }
                return this.attributes;
            }
        }

        internal bool HasAttributes
        {
            get
            {
                // A null table means it was never created, which counts as having no attributes,
                // the same as an empty one.
                if (this.attributes != null)
                {
                    return (this.attributes.Count > 0);
                }
                return false;
            }
        }

        public DateTime EndTime
        {
            get
            {
                return this.endTime;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
        }

        public string Id
        {
            get
            {
                // The constructor does not set id, so this is null unless the internal field is
                // assigned directly.
                return this.id;
            }
        }
    }
}
