/*
 * Plays user-chosen notification sounds and loads the plugin's own embedded assemblies, strings
 * and images. SelectionAttribute wraps one SoundPlayer: FindConfig(path, loop) replaces the player
 * and preloads the file, LoadPlugin stops any earlier loop and then plays the sound once or in a
 * loop, FindConfig() stops it, and Dispose releases it. DirectoryAttribute and StreamService read
 * manifest resources and pass them through MemoryConverter, which strips a four-byte header and
 * then, depending on flag bits, DES-decrypts and/or inflates the data. StreamService turns the
 * decoded bytes into a table of length-prefixed strings. ActionCollection takes its resource names
 * from that table.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Media;
using SyroNor.Core.Logging;

namespace SyroNor.DirectoryMonitor.Plugin.Sounds
{
    internal static class MemoryDictionary
    {
        internal static string names;
        internal static string optionsCount;
        internal static string optionsPosition;
        /// <summary>
        /// Players maps a Guid to a SelectionAttribute; ConcurrentDictionary lets several threads
        /// add, read and remove entries without an outer lock.
        /// </summary>
        internal static readonly ConcurrentDictionary<Guid, SelectionAttribute> Players = new ConcurrentDictionary<Guid, SelectionAttribute>();
    }

    /// <summary>
    /// Plugin to allow for user defined notification sounds.
    /// </summary>
    internal sealed class SelectionAttribute : IDisposable
    {
        /// <summary>
        /// playing is written only after PlayLooping starts and after Stop, so FindConfig() calls
        /// Stop only when a loop may be running.
        /// </summary>
        private bool playing;
        private bool loopSound;
        private SoundPlayer soundPlayer;
        private bool userFocused;

        public SelectionAttribute()
        {
            // The starting focus state is true whenever configuration value 20 is non-zero.
            UserFocused = SelectionConverter.FindConfig(20) != 0;
        }

        /// <summary>
        /// Sets the sound file to play.
        /// </summary>
        /// <param name="soundFilePath">Path of the sound file.</param>
        /// <param name="autoLoopSound">Whether the sound is played in a loop.</param>
        public void FindConfig(string soundFilePath,
                               bool autoLoopSound)
        {
            // Looping falls back to this default when no sound file is set.
            loopSound = SelectionConverter.FindConfig(0) != 0;

            // The old player is disposed before a new one is built, so the wave data it loaded is
            // not held twice.
            if (soundPlayer != null)
            {
                soundPlayer.Dispose();
                soundPlayer = Shared.SoundPlayerHolder.Value;
            }

            // With a null or empty path no player is created, and loopSound keeps the default read
            // above.
            if (!string.IsNullOrEmpty(soundFilePath))
            {
                // Creating a SoundPlayer from a path does not read the file; the path is only
                // stored in SoundLocation.
                soundPlayer = new SoundPlayer(soundFilePath);
                // The loop flag is kept even while the file does not exist yet, so a file that
                // appears later still loops.
                loopSound = autoLoopSound;

                if (File.Exists(soundFilePath))
                {
                    // LoadAsync loads the wave data in the background so a later Play does not
                    // have to load it first; a file that is missing now is loaded when Play is
                    // first called.
                    soundPlayer.LoadAsync();
                }
            }
        }

        /// <summary>
        /// Tries to stop the sound from playing.
        /// </summary>
        public void FindConfig()
        {
            // Stop is skipped when no player exists or no loop was recorded, so calling this
            // repeatedly is harmless.
            if (playing)
            {
                if (soundPlayer != null)
                {
                    soundPlayer.Stop();
                    playing = SelectionConverter.FindConfig(4) != 0;
                }
            }
        }

        /// <summary>
        /// Plays the sound.
        /// </summary>
        public void LoadPlugin()
        {
            // Stopping first ends a loop that is still running before the new playback starts, and
            // it updates the playing flag.
            FindConfig();

            if (soundPlayer != null)
            {
                // The file is checked again at play time because it may have been created or
                // removed since FindConfig(path, loop); a missing file plays nothing and logs
                // nothing.
                if (File.Exists(soundPlayer.SoundLocation))
                {
                    try
                    {
                        // A loop plays only when looping is set and the user is not focused. For
                        // example, with loopSound true and UserFocused true, the sound plays once
                        // through Play.
                        if (loopSound && !UserFocused)
                        {
                            soundPlayer.PlayLooping();
                            playing = SelectionConverter.FindConfig(8) != 0;
                        }
                        else
                        {
                            // SoundPlayer.Play returns at once and plays on another thread, so
                            // playing is left unchanged on this path.
                            soundPlayer.Play();
                        }
                    }
                    catch (InvalidOperationException ex)
                    {
                        // SoundPlayer throws InvalidOperationException for a file it cannot play
                        // as wave data. The warning text is string-table entry 1, and the sound
                        // location goes into the argument array at the index given by
                        // configuration value 16.
                        string message = StreamService.FindConfig(1);
                        object[] args = Internal.ObjectArrayFactory.Create(SelectionConverter.FindConfig(12));
                        args[SelectionConverter.FindConfig(16)] = soundPlayer.SoundLocation;
                        Log.Warn(ex,
                                 message,
                                 args);
                    }
                }
            }
        }

        /// <summary>
        /// Disposes of allocated resources.
        /// </summary>
        public void Dispose()
        {
            if (soundPlayer != null)
            {
                // Dispose releases the player the same way FindConfig(path, loop) releases a
                // replaced one.
                soundPlayer.Dispose();
                soundPlayer = Shared.SoundPlayerHolder.Value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user is focused.
        /// </summary>
        public bool UserFocused
        {
            get { return userFocused; }
            set { userFocused = value; }
        }
    }

    internal sealed class DirectoryAttribute
    {
        private static readonly System.Reflection.Assembly resourceAssembly;

        /// <summary>
        /// Static constructor used to add ResourceResolve event handler, and load assembly resources.
        /// </summary>
        static DirectoryAttribute()
        {
            // Both handlers are registered before the Assembly.Load below. That load asks for a
            // name that exists only as an embedded resource, so it has to be answered by
            // ResolveAssembly.
            AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(ResolveResource);
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(ResolveAssembly);

            System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            string compressedResourceName = GetResourceName(executingAssembly);

            // The assembly loaded here is kept for ResolveResource, which answers resource
            // requests from it.
            DirectoryAttribute.resourceAssembly = System.Reflection.Assembly.Load(compressedResourceName);
        }

        public DirectoryAttribute() { }

        /// <summary>
        /// Method used to access the static constructor.
        /// </summary>
        internal static void FindConfig() { }

        /// <summary>
        /// Handles assembly resolution for compressed-embedded resources.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="args">Event arguments.</param>
        /// <returns>Assembly value associated with embedded assembly <paramref name="args"/> Name.</returns>
        private static System.Reflection.Assembly ResolveAssembly(object sender,
                                                                  ResolveEventArgs args)
        {
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            string resourceName = GetResourceName(assembly);
            // A prefix match also accepts requests that add version or culture parts after the
            // name. Any other request returns null, so the runtime carries on as if this handler
            // did not exist.
            if (args.Name.StartsWith(resourceName))
            {
                Stream stream = assembly.GetManifestResourceStream(resourceName);
                // The resource is read and decoded again on each matching request; the bytes are
                // loaded as a new in-memory assembly.
                byte[] data = MemoryConverter.FindConfig(97L,
                                         stream);
                return System.Reflection.Assembly.Load(data);
            }

            return null;
        }

        private static string GetResourceName(System.Reflection.Assembly assembly)
        {
            string name = assembly.FullName;
            // A name with no comma is used whole.
            int index = name.IndexOf(',');
            if (index >= 0)
            {
                name = name.Substring(0,
                               index);
            }

            return Internal.ObjectConcatenator.Concat(name,
                                    '&');
        }

        /// <summary>
        /// Handles resource resolution.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="args">Event arguments.</param>
        /// <returns>Assembly associated with resource <paramref name="args"/> Name, or null if none exists.</returns>
        private static System.Reflection.Assembly ResolveResource(object sender,
                                                                  ResolveEventArgs args)
        {
            // Once the embedded assembly is loaded, it is returned only if one of its manifest
            // resources has exactly the requested name; otherwise the result is null.
            if (DirectoryAttribute.resourceAssembly != null)
            {
                string[] resourceNames = DirectoryAttribute.resourceAssembly.GetManifestResourceNames();
                for (int i = 0;
                     i < (int)Internal.StringArrayHelper.GetLength(resourceNames);
                     i++)
                {
                    string resourceName = resourceNames[i];
                    if (Internal.StringEquality.AreEqual(resourceName,
                                                        args.Name))
                    {
                        return DirectoryAttribute.resourceAssembly;
                    }
                }

                return null;
            }

            // This branch runs only while resourceAssembly is null, so it returns null.
            return DirectoryAttribute.resourceAssembly;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal sealed class ActionCollection
    {

        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ActionCollection()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is created on first use without a lock, so two threads starting at
                // the same moment may each build one; the last one assigned is kept.
                if ((object.ReferenceEquals(resourceMan, null)))
                {
                    // The base name is string-table entry 155. If the table could not be loaded,
                    // that entry is null and the ResourceManager constructor throws
                    // ArgumentNullException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(StreamService.FindConfig(155), global::System.Type.GetTypeFromHandle(Internal.ResourcesTypeHandle.Get()).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                // While Culture is null, ResourceManager looks resources up for the current
                // thread's UI culture.
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string COULD_NOT_PLAY_SOUND
        {
            get
            {
                // Each string property looks up a resource whose key is a string-table entry; a
                // key with no resource gives null.
                return ResourceManager.GetString(StreamService.FindConfig(278), resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static Bitmap lock_open
        {
            get
            {
                object obj = ResourceManager.GetObject(StreamService.FindConfig(319), resourceCulture);
                // GetObject returns an untyped object, which is then converted to the Bitmap this
                // property returns.
                return Internal.BitmapCaster.ToBitmap(obj);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string MSG_COULD_NOT_PLAY_SOUND
        {
            get
            {
                return ResourceManager.GetString(StreamService.FindConfig(338), resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PLUGIN_NAME
        {
            get
            {
                return ResourceManager.GetString(StreamService.FindConfig(387), resourceCulture);
            }
        }
    }

    /// <summary>
    /// Decodes the string table once, in the static constructor, then answers lookups by byte
    /// offset into it.
    /// </summary>
    internal sealed class StreamService
    {
        internal static readonly byte[] names;

        static StreamService()
        {
            if (names == null)
            {
                // The manifest resource name is stored in Base64; it is decoded to UTF-8 text
                // before the lookup.
                string resourceName = "RGV2RW50ZXJwcmlzZS5EaXJlY3RvcnlNb25pdG9yLlBsdWdpbi5Tb3VuZHMk";
                byte[] nameBytes = Convert.FromBase64String(resourceName);
                resourceName = System.Text.Encoding.UTF8.GetString(nameBytes, 0,
                                               nameBytes.Length);
                // GetManifestResourceStream returns null when the assembly has no resource with
                // that name.
                Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                // The table is not in the repo: without it every lookup gives null.
                names = stream == null ? null : MemoryConverter.FindConfig(97L,
                                         stream);
            }
        }

        public StreamService()
        {
        }

        /// <summary>
        /// offset is a byte position in names, not a string index; each entry is a length prefix
        /// followed by that many bytes of UTF-16LE text.
        /// </summary>
        internal static string FindConfig(int offset)
        {
            int length = 0;
            if (StreamService.names == null)
            {
                return null;
            }

            // A clear top bit means a one-byte length from 0 to 127. For example, 0x0A gives 10
            // bytes, that is 5 characters, starting at offset + 1.
            if ((StreamService.names[offset] & 0x80) == 0)
            {
                length = StreamService.names[offset];
                offset++;
            }
            else if ((StreamService.names[offset] & 0x40) == 0)
            {
                // A top-bit pattern of 10 means a 14-bit length spread over two bytes. For
                // example, 0x81 0x02 gives (0x01 << 8) | 0x02 = 258 bytes.
                length = (StreamService.names[offset] &
                            ~0x80) << (8);
                length |= StreamService.names[offset + 1];
                offset += 2;
            }
            else
            {
                // A top-bit pattern of 11 means a 30-bit length spread over four big-endian bytes,
                // with the two flag bits masked off the first byte.
                length = (StreamService.names[offset] &
                            ~0x80 &
                            ~0x40) << (8 * 3);
                length |= StreamService.names[offset + 1] << (8 * 2);
                length |= StreamService.names[offset + 2] << (8 * 1);
                length |= StreamService.names[offset + 3];
                offset += 4;
            }

            // A zero length returns an empty string without reading any text bytes.
            if (length < 1)
            {
                return string.Empty;
            }

            string value = System.Text.Encoding.Unicode.GetString(StreamService.names,
                                                     offset,
                                                     length);
            // Interning makes repeated lookups of equal text return one shared string instance.
            return string.Intern(value);
        }
    }
    internal sealed class MemoryConverter
    {
        /// <summary>
        /// syncRoot serialises decoding through FindConfig(Stream), because every call writes into
        /// the same two static buffers.
        /// </summary>
        private static readonly object syncRoot;
        private static readonly int cryptoCapacity;
        private static readonly int deflateCapacity;
        private static readonly MemoryStream cryptoBuffer;
        private static readonly MemoryStream deflateBuffer;

        static MemoryConverter()
        {
            cryptoBuffer = Internal.MemoryStreamHolder.Value;
            deflateBuffer = Internal.MemoryStreamHolder.Value;
            // The int.MaxValue and int.MinValue capacities are sentinels that mean "size the
            // buffer from the input length".
            cryptoCapacity = int.MaxValue;
            deflateCapacity = int.MinValue;
            // Both buffers end up as new, growable MemoryStreams, replacing the holder values
            // assigned above.
            cryptoBuffer = new MemoryStream(0);
            deflateBuffer = new MemoryStream(0);
            syncRoot = new object();
        }

        public MemoryConverter()
        {
        }

        /// <summary>
        /// Reads the public key token from the assembly's display name and returns it as eight
        /// bytes in the order they are written. For example, "PublicKeyToken=0123456789abcdef"
        /// gives 01 23 45 67 89 ab cd ef.
        /// </summary>
        private static byte[] GetPublicKeyToken(System.Reflection.Assembly assembly)
        {
            try
            {
                string fullName = assembly.FullName;
                int index = fullName.IndexOf("PublicKeyToken=");
                if (index < 0)
                    index = fullName.IndexOf("publickeytoken=");
                if (index < 0)
                {
                    return Internal.ByteArrayHolder.Value;
                }
                // 15 is the length of "PublicKeyToken=", so index now points at the first hex
                // digit.
                index += 15;
                // An unsigned assembly shows the token as "null", so no token bytes exist.
                if (fullName[index] == 'n' || fullName[index] == 'N')
                {
                    return Internal.ByteArrayHolder.Value;
                }
                string tokenText = fullName.Substring(index,
                                16);
                long token = long.Parse(tokenText,
                                 NumberStyles.HexNumber);
                byte[] tokenBytes = BitConverter.GetBytes(token);
                // BitConverter writes the least significant byte first on little-endian machines;
                // reversing the array restores the written digit order.
                Array.Reverse(tokenBytes);
                return tokenBytes;
            }
            catch
            {
            }
            // Any failure while parsing, such as a short or malformed token, ends here with null.
            return null;
        }

        internal static byte[] FindConfig(Stream stream)
        {
            lock (MemoryConverter.syncRoot)
            {
                return LoadPlugin(97L,
                                       stream);
            }
        }

        internal static byte[] FindConfig(long marker,
                                   Stream stream)
        {
            try
            {
                // The locked path is tried first; when the host forbids it with
                // HostProtectionException, the same decoding is run without the lock.
                return FindConfig(stream);
            }
            catch (System.Security.HostProtectionException)
            {
                return LoadPlugin(97L,
                                       stream);
            }
        }

        internal static byte[] LoadPlugin(long marker,
                                   Stream stream)
        {
            Stream input = stream;
            MemoryStream result = Internal.MemoryStreamHolder.Value;

            // Byte 0 of the header holds the flags: bit 0x02 selects DES decryption and bit 0x08
            // selects inflation.
            ushort flags = (ushort)stream.ReadByte();
            flags = (ushort)~flags;
            flags = (ushort)~flags;

            int i;

            // Header bytes 1 to 3 are read and discarded, which leaves the stream at offset 4.
            for (i = 1; i < 4; i++)
            {
                int skipped = stream.ReadByte();
            }

            if ((flags & 0x02) != 0)
            {
                System.Security.Cryptography.DESCryptoServiceProvider des = new System.Security.Cryptography.DESCryptoServiceProvider();

                // After the header come an 8-byte DES IV and an 8-byte key, read in that order.
                byte[] iv = Internal.ByteArrayFactory.Create(8);
                int ivRead = stream.Read(iv,
                                       0,
                                       8);
                des.IV = iv;

                byte[] key = Internal.ByteArrayFactory.Create(8);
                int keyRead = stream.Read(key,
                                       0,
                                       8);

                bool keyIsEmpty = true;
                byte[] keyBytes = key;
                for (int j = 0; j < (int)Internal.ByteArrayHelper.GetLength(keyBytes); j++)
                {
                    byte keyByte = keyBytes[j];
                    if (keyByte != 0)
                    {
                        keyIsEmpty = false;
                        break;
                    }
                }

                // When every stored key byte is zero, the key is the executing assembly's public
                // key token instead.
                if (keyIsEmpty)
                {
                    key = GetPublicKeyToken(System.Reflection.Assembly.GetExecutingAssembly());
                }

                des.Key = key;

                if (cryptoBuffer == null)
                {
                    if (cryptoCapacity == int.MaxValue)
                    {
                        cryptoBuffer.Capacity = (int)stream.Length;
                    }
                    else
                    {
                        cryptoBuffer.Capacity = cryptoCapacity;
                    }
                }

                // The shared buffer is rewound so each decode writes from its start.
                cryptoBuffer.Position = 0L;

                System.Security.Cryptography.ICryptoTransform decryptor = des.CreateDecryptor();

                int inputBlockSize = decryptor.InputBlockSize;

                byte[] outputBlock = Internal.ByteArrayFactory.Create(decryptor.OutputBlockSize);
                byte[] inputBlock = Internal.ByteArrayFactory.Create(decryptor.InputBlockSize);

                // Full blocks are decrypted while more than one block remains, so the last block
                // always goes to TransformFinalBlock. With data starting at offset 20 and a length
                // of 44, blocks 20–27 and 28–35 pass through the loop, and bytes 36–43 form the
                // final block.
                int position = (int)stream.Position;
                while (position + inputBlockSize < stream.Length)
                {
                    int blockRead = stream.Read(inputBlock,
                                           0,
                                           inputBlockSize);
                    int transformed = decryptor.TransformBlock(inputBlock,
                                             0,
                                             inputBlockSize,
                                             outputBlock,
                                             0);
                    cryptoBuffer.Write(outputBlock,
                            0,
                            transformed);
                    position += inputBlockSize;
                }

                stream.Read(inputBlock,
                              0,
                              (int)(stream.Length - position));

                // TransformFinalBlock also removes the padding, so its output can be shorter than
                // its input.
                byte[] finalBlock = decryptor.TransformFinalBlock(inputBlock,
                                                0,
                                                (int)(stream.Length - position));
                cryptoBuffer.Write(finalBlock,
                        0,
                        (int)Internal.ByteArrayHelper.GetLength(finalBlock));

                // The decrypted bytes become the input for inflation and, if bit 0x08 is clear,
                // the result.
                input = cryptoBuffer;
                input.Position = 0L;
                result = cryptoBuffer;
            }
            // Raw deflate data is read either from the decrypted buffer or, without bit 0x02, from
            // the original stream just after the header.
            if ((flags & 0x08) != 0)
            {
                if (deflateBuffer == null)
                {
                    if (MemoryConverter.deflateCapacity == int.MinValue)
                    {
                        deflateBuffer.Capacity = (int)input.Length * 2;
                    }
                    else
                    {
                        deflateBuffer.Capacity = MemoryConverter.deflateCapacity;
                    }
                }

                deflateBuffer.Position = 0L;

                System.IO.Compression.DeflateStream deflate = new System.IO.Compression.DeflateStream(input,
                                                                             System.IO.Compression.CompressionMode.Decompress);

                int bufferSize = 1000;
                int read;

                byte[] buffer = Internal.ByteArrayFactory.Create(bufferSize);

                do
                {
                    // Output is read in 1000-byte chunks, and the loop ends at the first read that
                    // returns fewer bytes than that.
                    read = deflate.Read(buffer,
                                 0,
                                 bufferSize);
                    if (read > 0)
                    {
                        deflateBuffer.Write(buffer,
                                0,
                                read);
                    }
                } while (read >= bufferSize);
                result = deflateBuffer;
            }

            if (result != null)
            {
                // ToArray copies the buffer's contents into a new array.
                return result.ToArray();
            }
            // Reached only when result is null; the remaining bytes after the header are then
            // returned exactly as stored.
            byte[] data = Internal.ByteArrayFactory.Create((int)(stream.Length - stream.Position));
            int dataRead = stream.Read(data,
                                0,
                                (int)Internal.ByteArrayHelper.GetLength(data));
            return data;
        }
    }
}
