/*
 * Reads, writes and removes a stored value in one of three stores, chosen by comparing the field
 * bt with lookup values: a file at the path from get_EnableResource, a registry location from
 * get_ChangePage that is retried at each parent location, or an embedded resource named by bv in
 * bs. set_SplitDisk turns key text into bytes in ah and keeps the text in pathDisposed.
 * FindSolution and DisposeQueue use ah and the object in bw to encode and check text. The request
 * methods send encoded values through ViewPage with name and value arrays, decode the reply with
 * DisposeQueue and pass it to set_ViewPage. The feature checks read ar and at, and they first call
 * UpdateToolbar when an is false.
 */
using System;
using System.IO;
using System.Resources;
using System.Security.Cryptography;
using Microsoft.Win32;

namespace SyroNor.Utility
{
    internal partial class ResourceOptions
    {
        /// <summary>
        /// Loads the stored data from a file, the registry or an embedded resource.
        /// </summary>
        /// <returns>True if the data is loaded; otherwise false.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        public virtual bool CloneImage()
        {
            // loaded takes a seed from a WindowSettings lookup and changes only in a branch that
            // finishes reading. Any branch that throws early leaves the seed as the return value,
            // after the failure is logged to ba.
            bool loaded = WindowSettings.GenerateCondition(8084) != 0;

            try
            {
                // Each store is chosen by its own if, comparing bt with a separate lookup. The
                // three checks are not chained with else, so every branch whose lookup equals bt
                // runs in turn.
                if ((int)bt == WindowSettings.GenerateCondition(8088))
                {
                    // get_EnableResource fills bu from GetDefaultFilePath when bu is null or when
                    // BitmapDesigner gives 0 for it. The reader is opened on that path.
                    StreamReader stream = PluginStream.GenerateCondition(get_EnableResource());

                    try
                    {
                        // set_ViewPage receives the content built from the whole reader. loaded
                        // changes only after this call, so a read or parse failure reaches the
                        // outer catch with loaded still at its seed.
                        set_ViewPage(DialogEditor.GenerateCondition(stream));
                        loaded = WindowSettings.GenerateCondition(8092) != 0;
                    }
                    finally
                    {
                        // The finally hands the reader to DiskEventArgs even when parsing throws.
                        // The null check covers a null reader from PluginStream.
                        if (stream != null)
                        {
                            DiskEventArgs.GenerateCondition(stream);
                        }
                    }
                }

                if ((int)bt == WindowSettings.GenerateCondition(8096))
                {
                    // key and subkey start from shared static values. ViewPage replaces them
                    // through its ref parameters with the opened key and the value name found in
                    // location.
                    RegistryKey key = ImageSite.timerInitialized;
                    string subkey = SymbolToken.timerInitialized;
                    // get_ChangePage fills parentHandler from ShowBookmark when it is null or when
                    // BitmapDesigner gives 0 for it, so the search starts at a default location
                    // built from pathDisposed.
                    string location = get_ChangePage();

                    // Each pass tries one location and stops once loaded is set. Otherwise it
                    // moves to GetParentLocation, and it ends when that returns null. The inner
                    // catch logs each failure, so one bad location does not end the search.
                    do
                    {
                        try
                        {
                            // ViewPage either opens a key or throws, both for a location with no
                            // separator or unknown root and for a key that cannot be opened. Those
                            // errors land in the inner catch for this location.
                            if (ViewPage(ref key, ref subkey, location, WindowSettings.GenerateCondition(8100) != 0))
                            {
                                // opened keeps the key ViewPage opened, so the finally can release
                                // it even when reading the value throws.
                                RegistryKey opened = key;

                                try
                                {
                                    object value = ViewStream.GenerateCondition(key, subkey);

                                    // A missing value throws on purpose. The inner catch logs it,
                                    // and the loop then tries the parent location.
                                    if (value == null)
                                    {
                                        throw ReferenceToken.GenerateCondition(TextFileDictionary.GenerateCondition(9575));
                                    }

                                    // Two kinds of stored value are handled. One that DeviceToken
                                    // recognizes is turned into bytes and decoded by
                                    // ConnectionLayout over its full length from
                                    // BuilderSerializer. One that ClientSettings recognizes goes
                                    // through ActivityCollection. Any other kind leaves loaded
                                    // unchanged, so the loop goes on to the parent.
                                    if (DeviceToken.GenerateCondition(value) != null)
                                    {
                                        byte[] control = RegistrySet.GenerateCondition(value);

                                        set_ViewPage(ConnectionLayout.GenerateCondition(ConfigSettings.GenerateCondition(), control,
                                            WindowSettings.GenerateCondition(8104), (int)BuilderSerializer.GenerateCondition(control)));

                                        loaded = WindowSettings.GenerateCondition(8108) != 0;
                                        // Success is reported to ba through MenuDictionary with a
                                        // RegistryService code, and ClientToken.timerInitialized
                                        // goes in the slot where the failure paths pass the
                                        // exception.
                                        MenuDictionary.GenerateCondition(ba, (object)(RegistryService)WindowSettings.GenerateCondition(8112),
                                            ClientToken.timerInitialized);
                                    }
                                    else if (ClientSettings.GenerateCondition(value) != null)
                                    {
                                        set_ViewPage(ActivityCollection.GenerateCondition(value));
                                        loaded = WindowSettings.GenerateCondition(8116) != 0;
                                        MenuDictionary.GenerateCondition(ba, (object)(RegistryService)WindowSettings.GenerateCondition(8120),
                                            ClientToken.timerInitialized);
                                    }
                                }
                                finally
                                {
                                    if (opened != null)
                                    {
                                        DiskEventArgs.GenerateCondition(opened);
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Failures for this location are logged with their own RegistryService
                            // code and swallowed, so the loop's success check and parent step
                            // still run.
                            MenuDictionary.GenerateCondition(ba, (object)(RegistryService)WindowSettings.GenerateCondition(8124), e);
                        }

                        if (loaded)
                        {
                            break;
                        }

                        // GetParentLocation returns null when location does not match its text.
                        // Then the do-while ends and loaded keeps the value of the last attempt.
                        location = GetParentLocation(location);
                    } while (location != null);
                }

                if ((int)bt == WindowSettings.GenerateCondition(8128))
                {
                    // The resource name must be set. A null bv, or one that ControlStream matches
                    // against the empty string, throws before FindSolution or bs is touched.
                    if (bv == null || ControlStream.GenerateCondition(bv, ""))
                    {
                        throw ReferenceToken.GenerateCondition(TextFileDictionary.GenerateCondition(9670));
                    }

                    string location = bv;

                    // The parameterless FindSolution is expected to set bs, the source that holds
                    // the resources. If bs is still null afterwards, the branch throws instead of
                    // reading from nothing.
                    FindSolution();

                    if (bs == null)
                    {
                        throw ReferenceToken.GenerateCondition(TextFileDictionary.GenerateCondition(9763));
                    }

                    // GroupInfo searches the name for a separator character. If it is not found,
                    // the whole name is opened as one stream from bs. If it is found, the name is
                    // split into a resource-set part and an entry name.
                    int index = GroupInfo.GenerateCondition(location,
                        (char)WindowSettings.GenerateCondition(8132));

                    if (index == WindowSettings.GenerateCondition(8136))
                    {
                        Stream stream = GroupEditor.GenerateCondition(bs, location);

                        if (stream == null)
                        {
                            throw ReferenceToken.GenerateCondition(TextFileDictionary.GenerateCondition(9888));
                        }

                        // The stream is wrapped in a reader that uses the object from Selection.
                        // The content is parsed into set_ViewPage before ActivityQueue and
                        // DeploymentDesigner receive the reader and the stream.
                        StreamReader reader = ToolbarProvider.GenerateCondition(stream, Selection.GenerateCondition());

                        set_ViewPage(DialogEditor.GenerateCondition(reader));

                        ActivityQueue.GenerateCondition(reader);
                        DeploymentDesigner.GenerateCondition(stream);

                        loaded = WindowSettings.GenerateCondition(8140) != 0;
                    }
                    else
                    {
                        // stub is the text before the separator, and StubLoader removes a further
                        // text from it. value is the text after the separator, skipping an offset
                        // from WindowSettings. Both parts are needed to find the entry.
                        string stub = GroupResolver.GenerateCondition(location, 
                            WindowSettings.GenerateCondition(8144), index);
                        
                        stub = StubLoader.GenerateCondition(stub,
                            TextFileDictionary.GenerateCondition(10036),
                            "");

                        string value = PluginProvider.GenerateCondition(location, 
                            index + WindowSettings.GenerateCondition(8148));

                        // A ResourceManager is built over bs from stub, and AssistantType reads
                        // the entry named by value. A null entry throws the same message as a
                        // missing stream.
                        ResourceManager manager = DeviceTree.GenerateCondition(stub, bs);
                        object data = AssistantType.GenerateCondition(manager, value);

                        if (data == null)
                        {
                            throw ReferenceToken.GenerateCondition(TextFileDictionary.GenerateCondition(9888));
                        }

                        set_ViewPage(ClientSettings.GenerateCondition(data));

                        // XmlFileOptions receives the manager only after the entry is stored, so
                        // the manager is not passed on when the entry is null.
                        XmlFileOptions.GenerateCondition(manager);

                        loaded = WindowSettings.GenerateCondition(8152) != 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure not caught inside a branch, including the thrown messages for a
                // missing name, source or entry, is logged to ba here and the seed result is
                // returned.
                MenuDictionary.GenerateCondition(ba, (object)(RegistryService)WindowSettings.GenerateCondition(8156), ex);
            }

            return loaded;
        }

        /// <summary>
        /// Retrieves the next location to try.
        /// </summary>
        /// <param name="location">Contains the current location.</param>
        /// <returns>The next location, or null when none is left.</returns>
        private string GetParentLocation(string location)
        {
            // AssemblyContext tests location against a text. On a match, StubLoader replaces that
            // text with a second one, which gives the next place to look. Otherwise null ends the
            // caller's loop.
            if (AssemblyContext.GenerateCondition(location, TextFileDictionary.GenerateCondition(10057)))
            {
                return StubLoader.GenerateCondition(location, TextFileDictionary.GenerateCondition(10057),
                    TextFileDictionary.GenerateCondition(10078));
            }

            return null;
        }

        /// <summary>
        /// Saves the stored data to a file or the registry.
        /// </summary>
        /// <returns>True if the data is saved; otherwise false.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        public virtual bool QuoteProject()
        {
            // saved works like loaded in CloneImage: it keeps its seed unless a write finishes,
            // and failures are logged to ba rather than thrown.
            bool saved = WindowSettings.GenerateCondition(8160) != 0;

            try
            {
                if ((int)bt == WindowSettings.GenerateCondition(8164))
                {
                    // The file branch writes the string ag through a writer on the
                    // get_EnableResource path. The finally hands the writer to DiskEventArgs even
                    // if the write throws.
                    StreamWriter stream = DeploymentStack.GenerateCondition(get_EnableResource());

                    try
                    {
                        EmulatorQueue.GenerateCondition(stream, ag);

                        saved = WindowSettings.GenerateCondition(8168) != 0;
                    }
                    finally
                    {
                        if (stream != null)
                        {
                            DiskEventArgs.GenerateCondition(stream);
                        }
                    }
                }

                if ((int)bt == WindowSettings.GenerateCondition(8172))
                {
                    RegistryKey key = ImageSite.timerInitialized;
                    string subkey = SymbolToken.timerInitialized;
                    string location = get_ChangePage();

                    do
                    {
                        try
                        {
                            // The registry path and hive are resolved in the same way as in
                            // CloneImage, but here a different lookup value picks the way ViewPage
                            // opens the key.
                            if (ViewPage(ref key, ref subkey, location, WindowSettings.GenerateCondition(8176) != 0))
                            {
                                RegistryKey opened = key;

                                try
                                {
                                    // ag is turned into bytes by DatabaseService with the object
                                    // from ConfigSettings, and QueueType writes the bytes under
                                    // subkey. CloneImage's DeviceToken branch decodes this kind of
                                    // value.
                                    byte[] content = DatabaseService.GenerateCondition(ConfigSettings.GenerateCondition(), ag);

                                    QueueType.GenerateCondition(key, subkey, content);

                                    saved = WindowSettings.GenerateCondition(8180) != 0;
                                    MenuDictionary.GenerateCondition(ba, (object)(RegistryService)WindowSettings.GenerateCondition(8184),
                                        ClientToken.timerInitialized);
                                }
                                finally
                                {
                                    if (opened != null)
                                    {
                                        DiskEventArgs.GenerateCondition(opened);
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            MenuDictionary.GenerateCondition(ba, (object)(RegistryService)WindowSettings.GenerateCondition(8188), e);
                        }

                        if (saved)
                        {
                            break;
                        }

                        // A failed write moves on to the parent location, so the data lands at the
                        // first location in the chain where the key opens and the write succeeds.
                        location = GetParentLocation(location);
                    } while (location != null);
                }

                if ((int)bt == WindowSettings.GenerateCondition(8192))
                {
                    // The embedded-resource store cannot be written. The branch throws through
                    // PartitionTree, and the outer catch logs it, so this branch never changes
                    // saved.
                    throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(10133));
                }
            }
            catch (Exception ex)
            {
                MenuDictionary.GenerateCondition(ba, (object)(RegistryService)WindowSettings.GenerateCondition(8196), ex);
            }

            return saved;
        }

        /// <summary>
        /// Removes the stored data from the file or the registry.
        /// </summary>
        /// <returns>True if the data is removed; otherwise false.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        public virtual bool ProcessMemory()
        {
            bool removed = WindowSettings.GenerateCondition(8200) != 0;

            try
            {
                // The file branch runs GroupType only when ViewContext accepts the path. Its own
                // empty catch swallows any error, so a failed delete leaves removed at its seed
                // without logging.
                if ((int)bt == WindowSettings.GenerateCondition(8204))
                {
                    try
                    {
                        if (ViewContext.GenerateCondition(get_EnableResource()))
                        {
                            GroupType.GenerateCondition(get_EnableResource());

                            removed = WindowSettings.GenerateCondition(8208) != 0;
                        }
                    }
                    catch
                    {
                    }
                }

                if ((int)bt == WindowSettings.GenerateCondition(8212))
                {
                    RegistryKey key = ImageSite.timerInitialized;
                    string subkey = SymbolToken.timerInitialized;
                    string location = get_ChangePage();

                    do
                    {
                        try
                        {
                            if (ViewPage(ref key, ref subkey, location, WindowSettings.GenerateCondition(8216) != 0))
                            {
                                RegistryKey opened = key;

                                try
                                {
                                    // DomainType receives the opened key, the value name and a
                                    // flag from WindowSettings. Success is logged and ends the
                                    // walk over parent locations.
                                    DomainType.GenerateCondition(key, subkey, WindowSettings.GenerateCondition(8220) != 0);

                                    removed = WindowSettings.GenerateCondition(8224) != 0;
                                    MenuDictionary.GenerateCondition(ba, (object)(RegistryService)WindowSettings.GenerateCondition(8228),
                                        ClientToken.timerInitialized);
                                }
                                finally
                                {
                                    if (opened != null)
                                    {
                                        DiskEventArgs.GenerateCondition(opened);
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            MenuDictionary.GenerateCondition(ba, (object)(RegistryService)WindowSettings.GenerateCondition(8232), e);
                        }

                        if (removed)
                        {
                            break;
                        }

                        location = GetParentLocation(location);
                    } while (location != null);
                }
            }
            catch (Exception ex)
            {
                MenuDictionary.GenerateCondition(ba, (object)(RegistryService)WindowSettings.GenerateCondition(8236), ex);
            }

            return removed;
        }

        /// <summary>
        /// Builds the default file path from the current invoking process.
        /// </summary>
        /// <returns>The default file path.</returns>
        private string GetDefaultFilePath()
        {
            try
            {
                // The path is built from ToolboxSet's location. PaneLoader takes a name from it,
                // DatabaseAttribute reshapes the location, and PathDictionary joins it with the
                // name combined with a fixed text through FileService.
                string location = ToolboxSet.GenerateCondition();
                string name = PaneLoader.GenerateCondition(location);

                location = DatabaseAttribute.GenerateCondition(location);
                location = PathDictionary.GenerateCondition(location, FileService.GenerateCondition(name,
                    TextFileDictionary.GenerateCondition(10246)));

                return location;
            }
            catch { }

            // On any failure the empty string is returned. get_EnableResource stores it in bu and
            // builds the default again on its next call when BitmapDesigner gives 0 for it.
            return string.Empty;
        }

        /// <summary>
        /// Builds the default registry location.
        /// </summary>
        /// <returns>The default registry location.</returns>
        private string ShowBookmark()
        {
            try
            {
                // The location is built from pathDisposed, the key text stored by set_SplitDisk,
                // after ContextEditor.CleanView. TextFileSite then places it between two fixed
                // texts, so the default changes with the current key.
                string pageSize = ContextEditor.CleanView(pathDisposed);

                pageSize = TextFileSite.GenerateCondition(TextFileDictionary.GenerateCondition(10263), pageSize, 
                    TextFileDictionary.GenerateCondition(10286));

                return pageSize;
            }
            catch { }

            return string.Empty;
        }

        /// <summary>
        /// Gets the path of the data file.
        /// </summary>
        public string get_EnableResource()
        {
            // bu is filled lazily. Setting it to null or to a value that BitmapDesigner measures
            // as 0 brings back the default path on the next get.
            if (bu == null || BitmapDesigner.GenerateCondition(bu) == 0)
            {
                bu = GetDefaultFilePath();
            }

            return bu;
        }

        /// <summary>
        /// Sets the path of the data file.
        /// </summary>
        public void set_EnableResource(string description)
        {
            bu = description;
        }

        /// <summary>
        /// Gets the name of the embedded resource.
        /// </summary>
        public string get_FormatControl()
        {
            return bv;
        }

        /// <summary>
        /// Sets the name of the embedded resource.
        /// </summary>
        public void set_FormatControl(string version)
        {
            bv = version;
        }

        /// <summary>
        /// Opens a registry key reference to the specified location.
        /// </summary>
        private bool ViewPage(ref RegistryKey modes, ref string skipResult, string location, bool writable)
        {
            // location must contain the character LineDesigner first searches for. Without it the
            // method throws, because the root part cannot be told apart.
            int index = LineDesigner.GenerateCondition(location, 
                (char)WindowSettings.GenerateCondition(8240));

            if (index == WindowSettings.GenerateCondition(8244))
            {
                throw ReferenceToken.GenerateCondition(TextFileDictionary.GenerateCondition(10317));
            }

            int startPosition = LineDesigner.GenerateCondition(location, 
                (char)WindowSettings.GenerateCondition(8248));

            // A second search finds where a value name starts. If there is none, the value name is
            // empty. If there is one, the text after it, skipping an offset, becomes the value
            // name, and location is cut to the text before it.
            if (startPosition == WindowSettings.GenerateCondition(8252))
            {
                skipResult = string.Empty;
            }
            else
            {
                skipResult = PluginProvider.GenerateCondition(location,
                    startPosition + WindowSettings.GenerateCondition(8256));

                location = GroupResolver.GenerateCondition(location,
                    WindowSettings.GenerateCondition(8260), startPosition);
            }

            // Each hive is recognized by either of two texts that AssemblyContext matches against
            // location. The matched text is then cut off with PluginProvider, using a length from
            // WindowSettings, which leaves the subkey path.
            if (AssemblyContext.GenerateCondition(location,
                TextFileDictionary.GenerateCondition(10479)) ||
                AssemblyContext.GenerateCondition(location,
                TextFileDictionary.GenerateCondition(10488)))
            {
                modes = Registry.LocalMachine;

                location = PluginProvider.GenerateCondition(location,
                    WindowSettings.GenerateCondition(8264));
            }
            else if (AssemblyContext.GenerateCondition(location,
                TextFileDictionary.GenerateCondition(10525)) ||
                AssemblyContext.GenerateCondition(location,
                TextFileDictionary.GenerateCondition(10534)))
            {
                modes = Registry.ClassesRoot;

                location = PluginProvider.GenerateCondition(location, 
                    WindowSettings.GenerateCondition(8268));
            }
            else if (AssemblyContext.GenerateCondition(location,
                TextFileDictionary.GenerateCondition(10569)) ||
                AssemblyContext.GenerateCondition(location,
                TextFileDictionary.GenerateCondition(10578)))
            {
                modes = Registry.CurrentUser;

                location = PluginProvider.GenerateCondition(location, 
                    WindowSettings.GenerateCondition(8272));
            }
            else if (AssemblyContext.GenerateCondition(location, 
                TextFileDictionary.GenerateCondition(10613)) ||
                AssemblyContext.GenerateCondition(location, 
                TextFileDictionary.GenerateCondition(10620)))
            {
                modes = Registry.Users;

                location = PluginProvider.GenerateCondition(location, 
                    WindowSettings.GenerateCondition(8276));
            }
            else
            {
                // A location that matches none of the four hive texts throws, so callers can rely
                // on modes being a known root past this point.
                throw ReferenceToken.GenerateCondition(TextFileDictionary.GenerateCondition(10641));
            }

            // Writes open or create the key through AspectConverter. Reads and deletes go through
            // ContextHelper with a flag from WindowSettings.
            if (writable)
            {
                modes = AspectConverter.GenerateCondition(modes, location);
            }
            else
            {
                modes = ContextHelper.GenerateCondition(modes,
                    location, WindowSettings.GenerateCondition(8280) != 0);
            }

            // A null key throws instead of returning, so callers can use key without checking it.
            // The result below is a single lookup value and does not vary with the input.
            if (modes == null)
            {
                throw ReferenceToken.GenerateCondition(TextFileDictionary.GenerateCondition(10817));
            }

            return WindowSettings.GenerateCondition(8284) != 0;
        }

        /// <summary>
        /// Gets the registry location of the stored data.
        /// </summary>
        public string get_ChangePage()
        {
            // parentHandler is filled lazily from ShowBookmark, so the default registry location
            // follows whatever pathDisposed holds at the first read.
            if (parentHandler == null || BitmapDesigner.GenerateCondition(parentHandler) == 0)
            {
                parentHandler = ShowBookmark();
            }

            return parentHandler;
        }

        /// <summary>
        /// Sets the registry location of the stored data.
        /// </summary>
        public void set_ChangePage(string currentbrowsing)
        {
            parentHandler = currentbrowsing;
        }

        /// <summary>
        /// Gets the current key.
        /// </summary>
        public string get_SplitDisk()
        {
            return pathDisposed;
        }

        /// <summary>
        /// Sets the current key.
        /// </summary>
        public void set_SplitDisk(string path)
        {
            // ContextEditor.lh rejects the text before any state changes. The EditorManager
            // exception is not wrapped by the catch below, since it is thrown outside the try.
            if (ContextEditor.lh(path))
            {
                throw EditorManager.GenerateCondition(TextFileDictionary.GenerateCondition(10985));
            }

            // bi and am are reset, and the parameterless GenerateCondition and ClientDesigner run
            // on ba, before the key is decoded. A decoding failure later still leaves this reset
            // state in place.
            bi = (RegistryService)WindowSettings.GenerateCondition(8288);
            am = (StubOptions)WindowSettings.GenerateCondition(8292);

            GenerateCondition();
            ClientDesigner.GenerateCondition(ba);

            try
            {
                if (path == null)
                {
                    path = string.Empty;
                }

                // FileLoader reshapes the text and EditorSite turns it into bytes, the same
                // conversion DisposeQueue uses on encoded text.
                path = FileLoader.GenerateCondition(path);

                byte[] control = EditorSite.GenerateCondition(path);

                if (!ContextEditor.GenerateCondition((Array)control))
                {
                    // When the check on the get_ViewPage object fails, get_BuildClient picks
                    // ContextEditor.ln and get_FindSolution picks StreamSet to process the bytes
                    // in place. If neither holds, the bytes are stored as they are.
                    if (!get_ViewPage())
                    {
                        if (get_BuildClient())
                        {
                            ContextEditor.ln(control);
                        }
                        else if (get_FindSolution())
                        {
                            StreamSet.GenerateCondition(control);
                        }
                    }

                    // ah and pathDisposed are updated together and only when the bytes pass the
                    // ContextEditor check, so FindSolution and ShowBookmark see a matching key
                    // pair.
                    ah = control;
                    pathDisposed = path;
                }

                // The parameterless ViewPage runs only when UpdateToolbar returns false.
                if (!UpdateToolbar())
                {
                    ViewPage();
                }
            }
            catch (Exception e)
            {
                // On failure ah is replaced with FileResolver.timerInitialized while pathDisposed
                // is left as it was. The error is rethrown, wrapped by ImageSet with a message.
                ah = FileResolver.timerInitialized;

                throw ImageSet.GenerateCondition(TextFileDictionary.GenerateCondition(11062), e);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        public virtual bool AttachBitmap(string change, string detachAddin)
        {
            // The short overload supplies a BuilderService value from WindowSettings and goes
            // through the same AspectToken path as the full overload.
            return AttachBitmap(change, detachAddin, (BuilderService)WindowSettings.GenerateCondition(8296));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        public virtual bool AttachBitmap(string change, string detachAddin, BuilderService attaching)
        {
            // An AspectToken built around this object holds the two strings and the mode. lw then
            // does the work, and its result is returned unchanged.
            AspectToken value = new AspectToken(this);

            value.set_GenerateCondition(change);
            value.set_DetachAddin(detachAddin);
            value.set_GenerateCondition(attaching);

            return value.lw();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        public virtual bool AttachBitmap(AspectToken headerCell)
        {
            return headerCell.lw();
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void kb()
        {
            this.get_ViewPage().FreeCondition();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        public bool GenerateDevice()
        {
            // UpdateToolbar runs before am and aj are read. When am differs from the lookup, a
            // fixed result comes back without looking at aj.
            bool success = UpdateToolbar();

            if ((int)am != WindowSettings.GenerateCondition(8300))
            {
                return WindowSettings.GenerateCondition(8304) != 0;
            }

            // aj is masked and compared with a lookup, which gives 1 or 0. That number is compared
            // with a third lookup, so the method returns true only when the outcome of the bit
            // test matches the expected one.
            return ((((int)aj & WindowSettings.GenerateCondition(8308)) ==
                WindowSettings.GenerateCondition(8312)) ? 1 : 0) == WindowSettings.GenerateCondition(8316);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        public bool CloneMenu()
        {
            // This is the same mask-and-compare test as GenerateDevice, applied to
            // get_RemoveMemory with its own three lookups and with no UpdateToolbar call or am
            // check first.
            return ((((int)get_RemoveMemory() & WindowSettings.GenerateCondition(8320)) ==
                WindowSettings.GenerateCondition(8324)) ? 1 : 0) == WindowSettings.GenerateCondition(8328);
        }

        public LineTree get_ViewPage()
        {
            return bw;
        }

        public void set_ViewPage(LineTree publicKey)
        {
            bw = publicKey;
        }

        /// <summary>
        /// Encodes the specified text.
        /// </summary>
        /// <param name="decrypted">Represents the plain text.</param>
        /// <returns>The encoded text.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        public string FindSolution(string decrypted)
        {
            // Without an object in bw the text is returned as given. Text that ContextEditor.lh
            // flags becomes the empty string.
            if (bw == null)
            {
                return decrypted;
            }

            if (ContextEditor.lh(decrypted))
            {
                return string.Empty;
            }

            byte[] content = DatabaseService.GenerateCondition(ConfigSettings.GenerateCondition(), decrypted);

            if (bw is RSACryptoServiceProvider)
            {
                // In the RSA case, left comes from ProcessSite over the plain bytes and right
                // combines those bytes with ah. Both go into a jagged array, in the order
                // DisposeQueue splits them, and ContextEditor joins them into one block.
                byte[] left = ProcessSite.GenerateCondition(content, (uint)WindowSettings.GenerateCondition(8336));
                byte[] right = RegistryEventArgs.GenerateCondition(content, ah);
                byte[] corr;

                byte[][] buff = IconAttribute.GenerateCondition(WindowSettings.GenerateCondition(8340));

                buff[WindowSettings.GenerateCondition(8344)] = left;
                buff[WindowSettings.GenerateCondition(8348)] = right;
                corr = ContextEditor.GenerateCondition(buff);

                return CommandLoader.GenerateCondition(corr);
            }

            // ll's return value is not used, so this path relies on ll changing the content array
            // itself before CommandLoader turns it into text.
            ContextEditor.ll(content);

            return CommandLoader.GenerateCondition(content);
        }

        /// <summary>
        /// Decodes the specified text.
        /// </summary>
        /// <param name="encrypted">Represents the encoded text.</param>
        /// <returns>The decoded text.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        public string DisposeQueue(string encrypted)
        {
            if (bw == null)
            {
                return encrypted;
            }

            if (ContextEditor.lh(encrypted))
            {
                return string.Empty;
            }

            // decrypted keeps its SymbolToken.timerInitialized seed unless the hash check passes,
            // so a tampered block returns that seed rather than throwing.
            string decrypted = SymbolToken.timerInitialized;
            byte[] content = EditorSite.GenerateCondition(encrypted);

            if (bw is RSACryptoServiceProvider)
            {
                byte[] left;
                byte[] right;

                // The bytes are split at a WindowSettings position into left and right, the two
                // halves FindSolution joined, so the split point must match the size of the hash
                // ProcessSite makes.
                ContextEditor.GenerateCondition(content, out left, out right, WindowSettings.GenerateCondition(8356));

                // right is reversed with ah through DetachAddin, and the result is hashed the way
                // FindSolution hashed the plain bytes. ContextEditor compares this hash with left
                // over a lookup offset and length.
                byte[] corr = RegistryEventArgs.DetachAddin(right, ah);
                byte[] hash = ProcessSite.GenerateCondition(corr, (uint)WindowSettings.GenerateCondition(8360));

                if (ContextEditor.GenerateCondition(left, WindowSettings.GenerateCondition(8364), hash,
                    WindowSettings.GenerateCondition(8368), WindowSettings.GenerateCondition(8372)))
                {
                    decrypted = ConnectionLayout.GenerateCondition(ConfigSettings.GenerateCondition(), corr,
                        WindowSettings.GenerateCondition(8376), (int)BuilderSerializer.GenerateCondition(corr));
                }

                return decrypted;
            }

            // As in FindSolution, ll works on the array in place. The decode then covers its full
            // length as measured by BuilderSerializer.
            ContextEditor.ll(content);

            return ConnectionLayout.GenerateCondition(ConfigSettings.GenerateCondition(), content,
                WindowSettings.GenerateCondition(8380), (int)BuilderSerializer.GenerateCondition(content));
        }

        /// <summary>
        /// Determines if the specified key is valid.
        /// </summary>
        /// <param name="location">Represents the key.</param>
        /// <returns>True if the key is valid; otherwise false.</returns>
        internal static bool kc(string location)
        {
            // A null key gives a fixed result. Otherwise StubLoader strips two texts, and the rest
            // must have the exact length from WindowSettings before ContextEditor.lj tries to
            // parse it.
            if (location == null)
            {
                return WindowSettings.GenerateCondition(8384) != 0;
            }

            location = StubLoader.GenerateCondition(location, 
                TextFileDictionary.GenerateCondition(6720), string.Empty);

            location = StubLoader.GenerateCondition(location, 
                TextFileDictionary.GenerateCondition(11204), string.Empty);

            if (BitmapDesigner.GenerateCondition(location) != WindowSettings.GenerateCondition(8388))
            {
                return WindowSettings.GenerateCondition(8392) != 0;
            }

            byte[] data = ContextEditor.lj(location);

            // A null result from lj and a successful parse each map to their own lookup result, so
            // the outcome depends on the length check and the parse only.
            if (data == null)
            {
                return WindowSettings.GenerateCondition(8396) != 0;
            }

            return WindowSettings.GenerateCondition(8400) != 0;
        }

        /// <summary>
        /// Determines if the specified key is valid.
        /// </summary>
        /// <param name="location">Represents the key.</param>
        /// <returns>True if the key is valid; otherwise false.</returns>
        public static bool kd(string location)
        {
            return kc(location);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        public bool BuildClient(SymbolHelper identifier, bool withExpiration)
        {
            // When an is false, UpdateToolbar must succeed first. A zero at gives a fixed result
            // before identifier is examined.
            if (!an)
            {
                if (!UpdateToolbar())
                {
                    return WindowSettings.GenerateCondition(8404) != 0;
                }
            }

            if (at == 0)
            {
                return WindowSettings.GenerateCondition(8408) != 0;
            }

            // With no bits in common, withExpiration compares the numbers instead. For example, at
            // = 4 and identifier = 2 share no bit, so 4 > 2 gives true. With withExpiration false
            // the result is a fixed lookup.
            if ((at & identifier) == 0)
            {
                if (withExpiration)
                {
                    return (int)at > (int)identifier;
                }

                return WindowSettings.GenerateCondition(8412) != 0;
            }

            return WindowSettings.GenerateCondition(8416) != 0;
        }

        /// <summary>
        /// Determines if a product feature is present.
        /// </summary>
        /// <param name="featureId">Represents the unique feature key.</param>
        /// <returns>True if the product feature is present; otherwise false.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        public bool ViewPage(int featureId)
        {
            return ViewPage(featureId, WindowSettings.GenerateCondition(8420) != 0);
        }

        /// <summary>
        /// Determines if a product feature is present.
        /// </summary>
        /// <param name="featureId">Represents the unique feature key.</param>
        /// <param name="checkNestedFeatures">True to check nested features; otherwise false.</param>
        /// <returns>True if the product feature is present; otherwise false.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        public bool ViewPage(int featureId, bool checkNestedFeatures)
        {
            if (!an)
            {
                if (!UpdateToolbar())
                {
                    return WindowSettings.GenerateCondition(8424) != 0;
                }
            }

            if (ar == null)
            {
                return WindowSettings.GenerateCondition(8428) != 0;
            }

            try
            {
                // featureId is shifted by an offset and then split into an element index (the
                // quotient) and a bit position (the remainder). A negative result indexes out of
                // range, and the empty catch turns that into the final lookup result.
                featureId -= WindowSettings.GenerateCondition(8432);

                int endIndex = featureId / WindowSettings.GenerateCondition(8436);
                int startIndex = featureId % WindowSettings.GenerateCondition(8440);

                // An index past the end of ar gives a fixed result instead of throwing.
                if (endIndex >= (int)BuilderSerializer.GenerateCondition(ar))
                {
                    return WindowSettings.GenerateCondition(8444) != 0;
                }

                // The bit is a lookup value shifted by the masked bit position. Any masked value
                // above the threshold counts as present, and a hit returns at once.
                bool success = (ar[endIndex] & WindowSettings.GenerateCondition(8448) << (startIndex &
                    WindowSettings.GenerateCondition(8452))) > WindowSettings.GenerateCondition(8456);

                if (success)
                {
                    return success;
                }

                int filter;
                int i;

                if (checkNestedFeatures)
                {
                    // For nested features the element is compared with the shifted value. For
                    // example, an element of 8 against a filter of 2 counts as higher bits being
                    // set. The loop then looks for any nonzero element after it.
                    filter = WindowSettings.GenerateCondition(8460) << (startIndex & WindowSettings.GenerateCondition(8464));

                    if (ar[endIndex] > filter)
                    {
                        return WindowSettings.GenerateCondition(8468) != 0;
                    }

                    i = endIndex + WindowSettings.GenerateCondition(8472);

                    while (i < (int)BuilderSerializer.GenerateCondition(ar))
                    {
                        if (ar[i] != 0)
                        {
                            return WindowSettings.GenerateCondition(8476) != 0;
                        }

                        i += WindowSettings.GenerateCondition(8480);
                    }
                }
            }
            catch {}

            return WindowSettings.GenerateCondition(8484) != 0;
        }

        /// <summary>
        /// Requests and loads the encrypted license data.
        /// </summary>
        /// <param name="publicKeyId">Represents the unique public key.</param>
        /// <param name="privateKeyId">Represents the unique product key.</param>
        /// <returns>True if the data is loaded; otherwise false.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        public bool LoadActivity(string publicKeyId, string privateKeyId)
        {
            if (publicKeyId == null)
            {
                throw PartitionSet.GenerateCondition(TextFileDictionary.GenerateCondition(11207));
            }

            if (privateKeyId == null)
            {
                privateKeyId = string.Empty;
            }

            bool success = WindowSettings.GenerateCondition(8488) != 0;

            try
            {
                // The names and values are parallel arrays, and each value goes with the name at
                // the same index. Both keys are encoded with FindSolution, so the request depends
                // on bw, while jp() and pathEnabled are sent as they are.
                string[] options = PartitionContext.GenerateCondition(WindowSettings.GenerateCondition(8492));

                options[WindowSettings.GenerateCondition(8496)] = TextFileDictionary.GenerateCondition(11207);
                options[WindowSettings.GenerateCondition(8500)] = TextFileDictionary.GenerateCondition(9193);
                options[WindowSettings.GenerateCondition(8504)] = TextFileDictionary.GenerateCondition(9043);
                options[WindowSettings.GenerateCondition(8508)] = TextFileDictionary.GenerateCondition(9078);

                string[] values = PartitionContext.GenerateCondition(WindowSettings.GenerateCondition(8512));

                values[WindowSettings.GenerateCondition(8516)] = FindSolution(publicKeyId);
                values[WindowSettings.GenerateCondition(8520)] = FindSolution(privateKeyId);
                values[WindowSettings.GenerateCondition(8524)] = jp();
                values[WindowSettings.GenerateCondition(8528)] = pathEnabled;

                // ViewPage sends the request, and its reply is decoded with DisposeQueue. A reply
                // that fails the hash check decodes to the SymbolToken seed, which the length test
                // below then has to reject.
                string data = ViewPage(TextFileDictionary.GenerateCondition(11230), options, values);

                data = DisposeQueue(data);

                if (data != null)
                {
                    // Only a reply longer than the WindowSettings bound is passed to set_ViewPage
                    // and reported as loaded. A shorter reply returns the seed without logging.
                    if (BitmapDesigner.GenerateCondition(data) > WindowSettings.GenerateCondition(8532))
                    {
                        set_ViewPage(data);

                        return WindowSettings.GenerateCondition(8536) != 0;
                    }
                }
            }
            catch(Exception e)
            {
                MenuDictionary.GenerateCondition(ba, (object)(RegistryService)WindowSettings.GenerateCondition(8540), e);
            }
            return success;
        }

        /// <summary>
        /// Requests the encrypted license data.
        /// </summary>
        /// <param name="decryptionKey">Represents the unique product key.</param>
        /// <returns>The decoded data.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        public string UpdateToolbar(string decryptionKey)
        {
            if (decryptionKey == null)
            {
                throw PartitionSet.GenerateCondition(TextFileDictionary.GenerateCondition(11207));
            }

            string skipResult = SymbolToken.timerInitialized;

            try
            {
                string[] options = PartitionContext.GenerateCondition(WindowSettings.GenerateCondition(8544));

                options[WindowSettings.GenerateCondition(8548)] = TextFileDictionary.GenerateCondition(11207);
                options[WindowSettings.GenerateCondition(8552)] = TextFileDictionary.GenerateCondition(9078);

                string[] values = PartitionContext.GenerateCondition(WindowSettings.GenerateCondition(8556));

                // Only the encoded key and pathEnabled are sent. The decoded reply is returned
                // without the length test, so callers must check it, and on failure the
                // SymbolToken seed is returned after logging.
                values[WindowSettings.GenerateCondition(8560)] = FindSolution(decryptionKey);
                values[WindowSettings.GenerateCondition(8564)] = pathEnabled;

                string data = ViewPage(TextFileDictionary.GenerateCondition(11273), options, values);
                string result = DisposeQueue(data);

                return result;
            }
            catch (Exception e)
            {
                MenuDictionary.GenerateCondition(ba, (object)(RegistryService)WindowSettings.GenerateCondition(8568), e);

                return skipResult;
            }
        }

        /// <summary>
        /// Requests and loads the encrypted license data.
        /// </summary>
        /// <param name="privateKeyId">Represents the unique product key.</param>
        /// <returns>True if the data is loaded; otherwise false.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        [Obsolete("Use the UpdateLicense method instead.")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public bool kf(string privateKeyId)
        {
            if (privateKeyId == null)
            {
                privateKeyId = string.Empty;
            }

            bool success = WindowSettings.GenerateCondition(8572) != 0;

            try
            {
                string[] options = PartitionContext.GenerateCondition(WindowSettings.GenerateCondition(8576));

                options[WindowSettings.GenerateCondition(8580)] = TextFileDictionary.GenerateCondition(9020);
                options[WindowSettings.GenerateCondition(8584)] = TextFileDictionary.GenerateCondition(9193);
                options[WindowSettings.GenerateCondition(8588)] = TextFileDictionary.GenerateCondition(9043);
                options[WindowSettings.GenerateCondition(8592)] = TextFileDictionary.GenerateCondition(9078);

                string[] values = PartitionContext.GenerateCondition(WindowSettings.GenerateCondition(8596));

                // This has the same steps as LoadActivity, but ag is encoded in place of a
                // caller-supplied public key and the first name is a different text. A null
                // privateKeyId becomes empty instead of throwing.
                values[WindowSettings.GenerateCondition(8600)] = FindSolution(ag);
                values[WindowSettings.GenerateCondition(8604)] = FindSolution(privateKeyId);
                values[WindowSettings.GenerateCondition(8608)] = jp();
                values[WindowSettings.GenerateCondition(8612)] = pathEnabled;

                string data = ViewPage(TextFileDictionary.GenerateCondition(11314), options, values);

                data = DisposeQueue(data);

                if (data != null)
                {
                    if (BitmapDesigner.GenerateCondition(data) > WindowSettings.GenerateCondition(8616))
                    {
                        set_ViewPage(data);

                        return WindowSettings.GenerateCondition(8620) != 0;
                    }
                }
            }
            catch (Exception e)
            {
                MenuDictionary.GenerateCondition(ba, (object)(RegistryService)WindowSettings.GenerateCondition(8624), e);
            }

            return success;
        }

        /// <summary>
        /// Requests, checks and loads the encrypted license data.
        /// </summary>
        /// <param name="decryptionKey">Represents the unique product key.</param>
        /// <returns>True if the data is loaded; otherwise false.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        public bool ToggleRegistry(string decryptionKey)
        {
            if (decryptionKey == null)
            {
                decryptionKey = string.Empty;
            }

            bool success = WindowSettings.GenerateCondition(8628) != 0;

            try
            {
                string[] options = PartitionContext.GenerateCondition(WindowSettings.GenerateCondition(8632));

                options[WindowSettings.GenerateCondition(8636)] = TextFileDictionary.GenerateCondition(9020);
                options[WindowSettings.GenerateCondition(8640)] = TextFileDictionary.GenerateCondition(9193);
                options[WindowSettings.GenerateCondition(8644)] = TextFileDictionary.GenerateCondition(9043);
                options[WindowSettings.GenerateCondition(8648)] = TextFileDictionary.GenerateCondition(9078);

                string[] values = PartitionContext.GenerateCondition(WindowSettings.GenerateCondition(8652));

                values[WindowSettings.GenerateCondition(8656)] = FindSolution(ag);
                values[WindowSettings.GenerateCondition(8660)] = FindSolution(decryptionKey);
                values[WindowSettings.GenerateCondition(8664)] = jp();
                values[WindowSettings.GenerateCondition(8668)] = pathEnabled;

                string data = ViewPage(TextFileDictionary.GenerateCondition(11339),  options, values);

                data = DisposeQueue(data);

                if (data != null)
                {
                    if (BitmapDesigner.GenerateCondition(data) > WindowSettings.GenerateCondition(8672))
                    {
                        // Besides the length test, AddinSet must accept the reply against ag
                        // before set_ViewPage stores it. A reply it rejects leaves success at its
                        // seed.
                        if (AddinSet.GenerateCondition(ag, data))
                        {
                            set_ViewPage(data);

                            return WindowSettings.GenerateCondition(8676) != 0;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MenuDictionary.GenerateCondition(ba, (object)(RegistryService)WindowSettings.GenerateCondition(8680), e);
            }

            return success;
        }

        /// <summary>
        /// Specifies converting the encoding type of the current license collection.
        /// </summary>
        /// <param name="data">Represents the content of the collection.</param>
        /// <returns>The encoded stream using the specified format.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        public string ViewPage(byte[] data)
        {
            // This is the same CommandLoader byte-to-text conversion that ends FindSolution.
            return CommandLoader.GenerateCondition(data);
        }

        /// <summary>
        /// Specifies converting the encoding type of the current license collection.
        /// </summary>
        /// <param name="data">Represents the content of the collection.</param>
        /// <returns>The encoded stream using the specified format.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        public byte[] jw(string data)
        {
            // This is the same EditorSite text-to-byte conversion that begins DisposeQueue and
            // set_SplitDisk.
            return EditorSite.GenerateCondition(data);
        }

        /// <summary>
        /// Specifies converting the encoding type of the current license collection.
        /// </summary>
        /// <param name="data">Represents the content of the collection.</param>
        /// <returns>The encoded stream using the specified format.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
        public string ka(byte[] data)
        {
            return ContextEditor.lk(data);
        }
    }
}
