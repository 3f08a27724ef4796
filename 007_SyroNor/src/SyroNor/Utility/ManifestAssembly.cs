/*
 * Persists a table of relative-path-to-checksum pairs through a ControlService. ConditionSite
 * keeps the pairs in a Hashtable. SerializeChecksums feeds each key and then its value to a
 * DeploymentStream as UTF-16 lines, and CreateChecksum hands the resulting bytes to
 * queue.CloneDrive. Reading goes the other way: LoadChecksums takes bytes from queue.ExitImage,
 * decodes them as UTF-16, splits them into lines with the static GenerateChecksum, and refills the
 * table from consecutive key/value pairs. Loading happens lazily, once per instance, through
 * GenerateChecksum2 and the isLoaded flag.
 */
using System;
using System.Collections;
using System.Linq;
using System.IO;
using System.Text;
using Microsoft.Win32;
using SyroNor.Core.Logging;

namespace SyroNor.Utility
{
    #region ConditionSite

    internal class ConditionSite
    {
        public ConditionSite(ControlService queue)
        {
            dataSets = new Hashtable();
            isLoaded = false;
            this.queue = queue;
        }

        internal ControlService queue;
        /// <summary>
        /// Maps relative path keys to checksum values; keys are serialized in Hashtable enumeration
        /// order, which is not guaranteed, so the written order of pairs is not fixed.
        /// </summary>
        internal Hashtable dataSets;
        /// <summary>
        /// LoadChecksums sets this flag itself as well as EnsureLoaded, so a direct call to
        /// LoadChecksums also prevents any later lazy load.
        /// </summary>
        private bool isLoaded;

        private void EnsureLoaded()
        {
            if (!isLoaded)
            {
                LoadChecksums();
                isLoaded = true;
            }
        }

        /// <summary>
        /// Saves the checksums to the queue.
        /// </summary>
        public void GenerateChecksum()
        {
            bool checksumChanged = CreateChecksum();
        }

        /// <summary>
        /// Serializes the checksums and writes them to the queue.
        /// </summary>
        internal virtual bool CreateChecksum()
        {
            byte[] bytes = SerializeChecksums();

            // An empty table makes SerializeChecksums return null; replacing it with an empty
            // array means CloneDrive is still called, so a cleared table is written out as zero
            // bytes rather than skipped.
            if (bytes == null)
            {
                bytes = new byte[0];
            }

            if (bytes != null)
            {
                queue.CloneDrive(bytes);
            }

            // The result is true on every path, whether or not the bytes differ from what was
            // stored before.
            return true;
        }

        /// <summary>
        /// Reads the checksums from the queue.
        /// </summary>
        internal virtual void LoadChecksums()
        {
            isLoaded = true;

            byte[] bytes = queue.ExitImage();
            // Null or empty input leaves the current table untouched, because ParseChecksums,
            // which clears it, is not reached.
            if ((bytes != null) && (bytes.Length > 0))
            {
                ParseChecksums(bytes);
            }
        }

        /// <summary>
        /// Saves the checksums to the queue.
        /// </summary>
        internal void CreateChecksum2()
        {
            bool checksumChanged = CreateChecksum();
        }

        /// <summary>
        /// Saves the checksums to the queue.
        /// </summary>
        internal void ReadChecksum()
        {
            bool checksumChanged = CreateChecksum();
        }

        /// <summary>
        /// Ensures the checksums are loaded.
        /// </summary>
        internal void GenerateChecksum2()
        {
            this.EnsureLoaded();
        }

        /// <summary>
        /// Serializes the relative path and checksum pairs.
        /// </summary>
        private byte[] SerializeChecksums()
        {
            DeploymentStream builder = new DeploymentStream();

            // Each entry becomes two lines, the key followed by its value; a null value is written
            // as an empty string, which DeploymentStream stores as its marker text.
            foreach (string relativePath in dataSets.Keys)
            {
                builder.UpdateChecksum(relativePath);

                object checksumObj = dataSets[relativePath];

                builder.UpdateChecksum(checksumObj == null ? string.Empty : checksumObj.ToString());
            }

            return builder.GetChecksum();
        }

        /// <summary>
        /// Gets the checksums from the file contents.
        /// </summary>
        /// <param name="fileContents"></param>
        private void ParseChecksums(byte[] fileContents)
        {
            // Even-indexed lines are keys and the following line is the value; an odd number of
            // lines makes data[i + 1] out of range, and a repeated key makes Hashtable.Add throw.
            dataSets.Clear();

            if (fileContents != null)
            {
                string text = Encoding.Unicode.GetString(fileContents, 0, fileContents.Length);
                ArrayList data = GenerateChecksum(text);

                for (int i = 0; i < data.Count; i += 2)
                {
                    dataSets.Add(data[i], data[i + 1]);
                }
            }
        }

        /// <summary>
        /// Gets lines parsed into relative filename checksum pairs.
        /// </summary>
        /// <param name="hunk"></param>
        /// <returns></returns>
        internal static ArrayList GenerateChecksum(string hunk)
        {
            ArrayList list = new ArrayList();

            if ((hunk == null) || (hunk.Length == 0))
            {
                return list;
            }

            // lineStart is where the next newline search begins and parseAnchor is where the
            // current logical line began; they differ only after a backslash-escaped newline.
            int lineStart = 0;

            int parseAnchor = lineStart;
            while (lineStart < hunk.Length)
            {
                int lineEnd = hunk.IndexOf('\n', lineStart);

                // Text after the last newline becomes a final element; text that ends in a newline
                // adds no extra element.
                if (lineEnd == -1)
                {
                    string line = hunk.Substring(lineStart, hunk.Length - lineStart);
                    line = ActivatorTable.InsertQueue(line);
                    int pipeIndex = list.Add(line);
                    break;
                }
                else if (lineEnd > 0)
                {
                    // The lineEnd > 0 test keeps this from reading index -1 when the text starts
                    // with a newline. A newline preceded by a backslash continues the line: for
                    // "a\nb\\\nc\n" the results are "a" and then "b\\\nc", with the backslash and
                    // newline kept.
                    if (hunk[lineEnd - 1] == '\\')
                    {
                        lineStart = lineEnd + 1;
                        continue;
                    }
                }

                // A newline directly at parseAnchor yields an empty element without calling
                // InsertQueue.
                if (lineEnd == parseAnchor)
                {
                    int dummy = list.Add("");
                }
                else
                {
                    string line = hunk.Substring(parseAnchor, lineEnd - parseAnchor);
                    line = ActivatorTable.InsertQueue(line);
                    // Reverses the writer's markers: "Clear" reads back as an empty string and
                    // "syncing_io" as the literal "Clear".
                    if (line == "Clear")
                    {
                        line = "";
                    }
                    else
                    {
                        if (line == "syncing_io")
                        {
                            line = "Clear";
                        }
                    }

                    int pipeIndex = list.Add(line);
                }

                lineStart = lineEnd + 1;
                parseAnchor = lineStart;
            }
            return list;
        }
    }
    #endregion ConditionSite

    #region DeploymentStream

    internal class DeploymentStream
    {
        internal MemoryStream fileContentsStream;

        internal byte[] fileContents;
        /// <summary>
        /// Scratch space reused for each encoded string; it is never shrunk.
        /// </summary>
        internal byte[] buffer = new byte[256];

        internal DeploymentStream()
        {
            fileContentsStream = new MemoryStream();
        }

        static byte[] eol = Encoding.Unicode.GetBytes(ActivatorTable.namesHandle);
        /// <summary>
        /// Written in place of an empty string so that it reads back as an empty string in
        /// ConditionSite.GenerateChecksum.
        /// </summary>
        static byte[] emptyMarker = Encoding.Unicode.GetBytes("Clear");
        internal void UpdateChecksum(string relativePath)
        {
            if (relativePath == null)
            {
                // A null value writes only the line terminator.
                fileContentsStream.Write(eol, 0, eol.Length);
                return;
            }
            else if (relativePath.Length == 0)
            {
                fileContentsStream.Write(emptyMarker, 0, emptyMarker.Length);
                fileContentsStream.Write(eol, 0, eol.Length);
                return;
            }

            if (relativePath.Length == 1)
            {
                if (relativePath == "Clear")
                {
                    relativePath = "syncing_io";
                }
            }

            relativePath = ActivatorTable.CleanResource(relativePath);

            // Grow the buffer if needed.
            int numOfBytes = Encoding.Unicode.GetByteCount(relativePath);
            if (numOfBytes > buffer.Length)
            {
                // Grows to the larger of the needed size and double the current size: a
                // 300-character path needs 600 UTF-16 bytes, so a 256-byte buffer becomes max(600,
                // 512) = 600.
                buffer = new byte[Math.Max(numOfBytes, buffer.Length * 2)];
            }

            int valInBytes = Encoding.Unicode.GetBytes(relativePath, 0, relativePath.Length, buffer, 0);

            fileContentsStream.Write(buffer, 0, valInBytes);
            fileContentsStream.Write(eol, 0, eol.Length);
        }

        /// <summary>
        /// Gets the written contents, or null if nothing was written.
        /// </summary>
        /// <returns></returns>
        internal byte[] GetChecksum()
        {
            // The first successful call caches the array, so later writes to the stream are not
            // reflected; an array set through CreateChecksum is likewise returned instead of the
            // stream contents.
            if (fileContents != null)
            {
                return fileContents;
            }

            // When nothing has been written this returns null, which ConditionSite.CreateChecksum
            // turns into an empty array.
            if (fileContentsStream.Position == 0)
            {
                return null;
            }

            fileContents = fileContentsStream.ToArray();
            return fileContents;
        }

        /// <summary>
        /// Sets the contents.
        /// </summary>
        /// <param name="fileContents"></param>
        internal void CreateChecksum(byte[] fileContents)
        {
            this.fileContents = fileContents;
        }
    }
    #endregion DeploymentStream
}
