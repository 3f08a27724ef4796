/*
 * Keeps a table of string keys and values that is loaded once from an NTU store and written back
 * whole. Prepare runs the lazy load. Save, Flush and Commit all call Persist, which encodes every
 * entry through RecordWriter and passes the bytes to storage.NA. Load reads storage.UA, and
 * Deserialize rebuilds the table with Split. Split cuts the text at backticks and maps back the
 * markers that RecordWriter writes for empty strings.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;

namespace A
{
    class KeyValueStore
    {
        internal NTU storage;
        internal Hashtable values = new Hashtable();
        /// <summary>
        /// Load sets this flag itself as well as EnsureLoaded, so a direct Load call also stops
        /// later lazy loads.
        /// </summary>
        private bool loaded = false;

        public KeyValueStore(NTU store)
        {
            storage = store;
        }

        private void EnsureLoaded()
        {
            if (!loaded)
            {
                this.Load();
                loaded = true;
            }
        }


        public void Save()
        {
            bool result = this.Persist();
        }

        internal virtual bool Persist()
        {
            byte[] data = this.Serialize();
            // Serialize yields null when no record was written, as with an empty table, so NA is
            // still called, with zero bytes.
            if (data == null)
            {
                data = new byte[0];
            }
            if (data != null)
            {
                storage.NA(data);
            }
            // Save, Flush and Commit discard this result.
            return false;
        }

        internal virtual void Load()
        {
            loaded = true;
            byte[] data = storage.UA();
            // A null or zero-length read leaves values as they are; otherwise Deserialize clears
            // and refills them.
            if (data != null)
            {
                if (data.Length > 0)
                {
                    this.Deserialize(data);
                }
            }
        }

        internal void Flush()
        {
            bool result = this.Persist();
        }

        internal void Prepare()
        {
            this.EnsureLoaded();
        }

        internal void Commit()
        {
            bool result = this.Persist();
        }

        private byte[] Serialize()
        {
            RecordWriter writer = new RecordWriter();
            // Keys are cast to String, so a key of any other type throws InvalidCastException.
            // Each entry becomes a key record, then a value record, and a null value is passed on
            // as null.
            foreach (String key in values.Keys)
            {
                writer.Write(key.ToString());
                Object value = values[key];
                writer.Write(value != null ? value.ToString() : null);
            }
            return writer.ToArray();
        }

        private void Deserialize(byte[] data)
        {
            values.Clear();
            if (data != null)
            {
                String text = Encoding.UTF8.GetString(data, 0, data.Length);
                ArrayList items = KeyValueStore.Split(text);
                // Items are taken as key, value pairs in order, so the list must hold an even
                // count.
                for (int index = 0; index < items.Count; index += 2)
                {
                    values[items[index]] = items[index + 1];
                }
            }
        }

        internal static ArrayList Split(String text)
        {
            ArrayList items = new ArrayList();
            // Null or empty text yields an empty list.
            if (text == null || text.Length == 0)
            {
                return items;
            }
            int position = 0;
            int start = position;
            // Start marks where the current item begins and only moves after an unescaped
            // separator, while position moves past every backtick found.
            while (position < text.Length)
            {
                int separator = text.IndexOf('`', position);
                // Text after the last backtick becomes a final item, while text that ends in a
                // backtick adds no extra item.
                if (separator == -1)
                {
                    String rest = text.Substring(position, text.Length - position);
                    rest = RRU.S(rest);
                    int added = items.Add(rest);
                    break;
                }
                // A backtick after a tilde stays inside the item because only position advances.
                // For "x~`y`" the single item is RRU.S of "x~`y". A backtick at index 0 cannot be
                // escaped.
                if (separator > 0)
                {
                    if (text[separator - 1] == '~')
                    {
                        position = separator + 1;
                        continue;
                    }
                }
                // Adjacent separators give an empty segment, which is stored as null. For "a``"
                // the items are RRU.S of "a", then null.
                if (separator == start)
                {
                    int addedNull = items.Add(null);
                }
                else
                {
                    String item = text.Substring(start, separator - start);
                    item = RRU.S(item);
                    // These comparisons undo RecordWriter.Write: the first marker becomes an empty
                    // string, and the second marker becomes the first marker as a literal value.
                    if (item == AZU.D(16562))
                    {
                        item = string.Empty;
                    }
                    else if (item == AZU.D(16565))
                    {
                        item = AZU.D(16562);
                    }
                    int addedItem = items.Add(item);
                }
                position = separator + 1;
                start = position;
            }
            return items;
        }
    }
}
