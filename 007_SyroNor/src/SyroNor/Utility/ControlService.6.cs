/*
 * Reads, writes and clears a stored text value, checks feature and policy flags, and exchanges
 * encoded request strings for ControlService. The field bz picks the storage kind. One kind is a
 * file at NavigatePane. Another is a registry location from OrderDatabase, which ResolveDrive
 * splits into a hive, key path and value name, with LogIn giving a rewritten path to retry. A
 * third is a resource in assembly bx named by cb. MenuMessage encodes outgoing data and
 * InsertVector decodes replies, both using the key bytes ah that the FreeServer setter derives.
 * The feature checks read at and ar only after ReduceToolbox has run when an is unset.
 */
#region Using directives

using System;
using System.IO;
using System.Resources;
using System.ComponentModel;
using SyroNor.Core.Logging;

using Microsoft.Win32;

#endregion


namespace SyroNor.Utility
{
	#region Class ControlService

	internal partial class ControlService
	{
		/// <summary>
		/// Loads ResolveDriveText from the source chosen by bz and returns the flag set on success.
		/// More than one bz branch could run if the compared values match, since the tests are
		/// separate ifs. Any exception, including the ones thrown here for a bad resource name,
		/// reaches the outer catch, goes to MenuItemQueue with be, and the method returns the flag
		/// instead of throwing.
		/// </summary>
		public virtual bool UpdateXmlFile()
		{
			// The result flag starts from a lookup value and is replaced only when a branch
			// finishes reading.
			bool useOriginal = StreamLoader.ExtractActivator(8380) != 0;

			try
			{
				if((int)bz == StreamLoader.ExtractActivator(8384))
				{
					using(StreamReader reader = MemoryResolver.ExtractActivator(this.NavigatePane))
					{
						// The whole reader content becomes the stored text, and the using block
						// disposes the reader even if reading throws.
						this.ResolveDriveText = StreamScope.ExtractActivator(reader);
						useOriginal = StreamLoader.ExtractActivator(8388) != 0;
					}
				}

				if((int)bz == StreamLoader.ExtractActivator(8392))
				{
					// Both locals are overwritten through ref by ResolveDrive. matchKey then holds
					// the opened subkey, which the using block below disposes after each attempt.
					RegistryKey	matchKey		= PackageStream.idDisposed;
					string		matchSubkey		= FunctionInvoker.idDisposed;
					string		searchTransaction	= this.OrderDatabase;

					// Each attempt that fails inside the try is reported and then followed by
					// another attempt on the path from LogIn. The loop ends on success or when
					// LogIn returns null.
					do
					{
						try
						{
							if(this.ResolveDrive(ref matchKey, ref matchSubkey, searchTransaction, StreamLoader.ExtractActivator(8396) != 0))
							{
								using(matchKey)
								{
									object obj = BitmapScope.ExtractActivator(matchKey,	matchSubkey);

									// A missing value throws here, but the inner catch turns it
									// into a report, so the loop still moves on to the LogIn path.
									if(obj == null)
									{
										throw NetworkEditor.ExtractActivator(PluginInfo.ExtractActivator(10159));
									}

									// Two value shapes are accepted. One is a byte array decoded
									// to text with StubFactory's encoding over its full
									// DiskContext length. The other is handled by the
									// ActivitySite/EditorHelper path. A value matching neither
									// leaves the flag unchanged, so the loop tries the next path.
									if (TreeNodeProvider.ExtractActivator(obj) != null)
									{
										byte[] rawData = DockingPaneDictionary.ExtractActivator(obj);

										this.ResolveDriveText = ConnectionStream.ExtractActivator(StubFactory.ExtractActivator(), rawData, StreamLoader.ExtractActivator(8400), (int)DiskContext.ExtractActivator(rawData));
										useOriginal = StreamLoader.ExtractActivator(8404) != 0;

										MenuItemQueue.ExtractActivator(be, (Window)StreamLoader.ExtractActivator(8408), IconSet.idDisposed);
									}
									else if(ActivitySite.ExtractActivator(obj) != null)
									{
										this.ResolveDriveText = EditorHelper.ExtractActivator(obj);
										useOriginal = StreamLoader.ExtractActivator(8412) != 0;

										MenuItemQueue.ExtractActivator(be, (Window)StreamLoader.ExtractActivator(8416), IconSet.idDisposed);
									}
								}
							}
						}
						catch(Exception exc)
						{
							MenuItemQueue.ExtractActivator(be, (Window)StreamLoader.ExtractActivator(8420), exc);
						}

						if(useOriginal)
						{
							break;
						}

						searchTransaction = LogIn(searchTransaction);
					}
					while(searchTransaction != null);
				}

				if((int)bz == StreamLoader.ExtractActivator(8424))
				{
					// A resource name is required. A null name or one equal to the empty string
					// throws before any assembly lookup.
					if(cb == null || FileTree.ExtractActivator(cb, string.Empty))
					{
						throw NetworkEditor.ExtractActivator(PluginInfo.ExtractActivator(10254));
					}

					string name = cb;

					// setAssemblyByName is expected to fill bx, and the null check after it guards
					// that.
					setAssemblyByName();

					if(bx == null)
					{
						throw NetworkEditor.ExtractActivator(PluginInfo.ExtractActivator(10347));
					}

					// The position of a separator character in the name picks the lookup style. A
					// name without it reads a manifest stream directly, and a name with it is
					// split into a ResourceManager base name and an entry name.
					int	position	= NetworkStream.ExtractActivator(name, (char)StreamLoader.ExtractActivator(8428));

					if(position == StreamLoader.ExtractActivator(8432))
					{
						Stream resourceStream = NetworkSite.ExtractActivator(bx, name);

						if (resourceStream == null)
						{
							throw NetworkEditor.ExtractActivator(PluginInfo.ExtractActivator(10472));
						}

						// The stream is read to its end with SelectionLoader's encoding. Both the
						// reader and the stream are then passed to cleanup calls, which are not
						// reached if reading throws.
						StreamReader reader = SelectionType.ExtractActivator(resourceStream, SelectionLoader.ExtractActivator());
						this.ResolveDriveText = StreamScope.ExtractActivator(reader);
						MenuItemResolver.ExtractActivator(reader);
						ToolbarScope.ExtractActivator(resourceStream);

						useOriginal     = StreamLoader.ExtractActivator(8436) != 0;
					}
					else
					{
						// The text before the separator, with one substring removed, becomes the
						// resource base name. The text after the separator becomes the entry
						// looked up in it.
						string resourcePath = TemplateQueue.ExtractActivator(name, StreamLoader.ExtractActivator(8440), position);

						resourcePath = ContextCollection.ExtractActivator(resourcePath, PluginInfo.ExtractActivator(10620), string.Empty);

						string resourceName = NetworkAttribute.ExtractActivator(name, position + StreamLoader.ExtractActivator(8444));

						ResourceManager resourceManager    = WindowSite.ExtractActivator(resourcePath, bx);
						object	obj						= DirectoryEventArgs.ExtractActivator(resourceManager, resourceName);

						if(obj == null)
						{
							throw NetworkEditor.ExtractActivator(PluginInfo.ExtractActivator(10472));
						}
							
						this.ResolveDriveText = ActivitySite.ExtractActivator(obj);
						// The ResourceManager is handed to StubScope once the value has been read.
						// A missing entry throws before this call, so it is skipped on that path.
						StubScope.ExtractActivator(resourceManager);
						useOriginal     = StreamLoader.ExtractActivator(8448) != 0;
					}
				}
			}
			catch(Exception exc)
			{
				MenuItemQueue.ExtractActivator(be, (Window)StreamLoader.ExtractActivator(8452), exc);
			}

			return useOriginal;
		}


        /// <summary>
        /// Gives the next registry path for the retry loops in the three storage methods. If the
        /// path passes the ContextTree test with one string, that string is replaced by another.
        /// Otherwise it returns null, which ends the loop.
        /// </summary>
        private string LogIn(string path)
        {
            if (ContextTree.ExtractActivator(path, PluginInfo.ExtractActivator(10641)))
            {
                return ContextCollection.ExtractActivator(path, PluginInfo.ExtractActivator(10641), PluginInfo.ExtractActivator(10662));
            }

            return null;
        }

        /// <summary>
        /// Writes field ag to the storage chosen by bz and returns the flag set on success. The
        /// file branch writes ag through a StreamWriter on NavigatePane. The registry branch stores
        /// StubFactory-encoded bytes of ag. The third mode always throws, and the outer catch
        /// reports it, so callers only see the returned flag.
        /// </summary>
        public virtual bool CleanFile()
		{
			bool useOriginal = StreamLoader.ExtractActivator(8456) != 0;

			try
			{
				if((int)bz == StreamLoader.ExtractActivator(8460))
				{
					using(StreamWriter writer = ActivityOptions.ExtractActivator(this.NavigatePane))
					{
						FileStream.ExtractActivator(writer, ag);
						useOriginal = StreamLoader.ExtractActivator(8464) != 0;
					}
				}

				if((int)bz == StreamLoader.ExtractActivator(8468))
				{
					RegistryKey	matchKey		= PackageStream.idDisposed;
					string		matchSubkey		= FunctionInvoker.idDisposed;
					string		searchTransaction	= this.OrderDatabase;

					do
					{
						try
						{
							// The last argument chooses between ResolveDrive's two subkey calls,
							// so the registry path can be made available here before the write.
							if(this.ResolveDrive(ref matchKey, ref matchSubkey, searchTransaction, StreamLoader.ExtractActivator(8472) != 0))
							{
								using(matchKey)
								{
									// The byte form is produced with the same StubFactory encoding
									// that UpdateXmlFile uses to turn registry bytes back into
									// text.
									byte[] value = PartitionInfo.ExtractActivator(StubFactory.ExtractActivator(), ag);
									FileTable.ExtractActivator(matchKey, matchSubkey, value);
									useOriginal = StreamLoader.ExtractActivator(8476) != 0;

									MenuItemQueue.ExtractActivator(be, (Window)StreamLoader.ExtractActivator(8480), IconSet.idDisposed);
								}
							}
						}
						catch(Exception exc)
						{
							MenuItemQueue.ExtractActivator(be, (Window)StreamLoader.ExtractActivator(8484), exc);
						}

						if(useOriginal)
						{
							break;
						}

						searchTransaction = LogIn(searchTransaction);
					}
					while(searchTransaction != null);
				}

				if((int)bz == StreamLoader.ExtractActivator(8488))
				{
					throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(10717));				
				}
			}
			catch(Exception exc)
			{
				MenuItemQueue.ExtractActivator(be, (Window)StreamLoader.ExtractActivator(8492), exc);
			}

			return useOriginal;
		}


        /// <summary>
        /// Applies a removal-style operation to the source chosen by bz and returns the flag set on
        /// success. Unlike the other branches, file-mode errors are swallowed by an empty catch and
        /// never reported to be.
        /// </summary>
        public virtual bool SplitResource()
        {
            bool useOriginal = StreamLoader.ExtractActivator(8496) != 0;

            try
            {
                if ((int)bz == StreamLoader.ExtractActivator(8500))
                {
                    try
                    {
                        // PageProvider runs only when the Action test on the path passes, so a
                        // path that fails the test leaves the flag unchanged without an error.
                        if (Action.ExtractActivator(this.NavigatePane))
                        {
                            PageProvider.ExtractActivator(this.NavigatePane);

                            useOriginal = StreamLoader.ExtractActivator(8504) != 0;
                        }
                    }
                    catch { }
                }


                if ((int)bz == StreamLoader.ExtractActivator(8508))
                {
                    RegistryKey matchKey = PackageStream.idDisposed;
                    string matchSubkey = FunctionInvoker.idDisposed;
                    string searchTransaction = this.OrderDatabase;

                    do
                    {
                        try
                        {
                            if (this.ResolveDrive(ref matchKey, ref matchSubkey, searchTransaction, StreamLoader.ExtractActivator(8512) != 0))
                            {
                                using (matchKey)
                                {
                                    // PackageSet works on the value named by matchSubkey under the
                                    // opened key. The key is disposed by the using block whether
                                    // or not the call throws.
                                    PackageSet.ExtractActivator(matchKey, matchSubkey, StreamLoader.ExtractActivator(8516) != 0);
                                    useOriginal = StreamLoader.ExtractActivator(8520) != 0;

                                    MenuItemQueue.ExtractActivator(be, (Window)StreamLoader.ExtractActivator(8524), IconSet.idDisposed);
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            MenuItemQueue.ExtractActivator(be, (Window)StreamLoader.ExtractActivator(8528), exc);
                        }

                        if (useOriginal)
                        {
                            break;
                        }

                        searchTransaction = this.LogIn(searchTransaction);
                    }
                    while (searchTransaction != null);
                }
            }
            catch (Exception exc)
            {
                MenuItemQueue.ExtractActivator(be, (Window)StreamLoader.ExtractActivator(8532), exc);
            }

            return useOriginal;
        }


		/// <summary>
		/// Builds the default file path for NavigatePane from ProcessToken's result: a
		/// SymbolTable-derived part plus a fixed string is combined with the MenuSet form of the
		/// name. Any exception gives the empty string, which NavigatePane does not keep as a cached
		/// value.
		/// </summary>
		private string resolveDelimiter()
		{
			try
			{
				string fileName		= ProcessToken.ExtractActivator();
				string fileLenth	= SymbolTable.ExtractActivator(fileName);
				fileName			= MenuSet.ExtractActivator(fileName);

				fileName		= FileConverter.ExtractActivator(fileName, ActivatorTree.ExtractActivator(fileLenth, PluginInfo.ExtractActivator(10830)));

				return fileName;
			}
			catch{}
			return string.Empty;
		}

        
        /// <summary>
        /// Builds the default registry path for OrderDatabase from lineCount, wrapped between two
        /// fixed strings by ClientInfo. Failures give the empty string.
        /// </summary>
        private string resolveLine()
		{
			try
			{
                string pathName = ActivatorTable.OrderStore(lineCount);
                pathName        = ClientInfo.ExtractActivator(PluginInfo.ExtractActivator(10847), pathName, PluginInfo.ExtractActivator(10870));
				return pathName;
			}
			catch{}
			return string.Empty;
		}
		

		public string NavigatePane
		{
			// The getter computes the path lazily and caches it in ca. A null or zero-length value
			// is treated as unset, so a failed resolveDelimiter is retried on the next read.
			get {return (ca == null || ConfigOptions.ExtractActivator(ca) == 0) ? (ca = resolveDelimiter()): ca;}
			set {ca = value;}
		}

		public string DisableMenuItem
		{
			get {return cb;}
			set {cb = value;}
		}

		/// <summary>
		/// Turns a registry path into an opened subkey (primaryKey) and a value name (subKeyName),
		/// both returned through ref. Throws when the path has no usable position, names an unknown
		/// hive, or the subkey cannot be opened or created. The bool return comes from a lookup
		/// value, and failures surface only as exceptions.
		/// </summary>
		private bool ResolveDrive(ref RegistryKey primaryKey, ref string subKeyName, string registryPath, bool createIfNotExist)
		{
			int primaryKeyPos	= ConfigConverter.ExtractActivator(registryPath, (char)StreamLoader.ExtractActivator(8536));

			if(primaryKeyPos == StreamLoader.ExtractActivator(8540))
			{
				throw NetworkEditor.ExtractActivator(PluginInfo.ExtractActivator(10901));
			}

			// Everything after this position becomes the value name and everything before it the
			// key path. If the lookup yields the compared sentinel, the value name is empty.
			int secondarySlash	= ConfigConverter.ExtractActivator(registryPath, (char)StreamLoader.ExtractActivator(8544));

			if (secondarySlash == StreamLoader.ExtractActivator(8548))
			{
				subKeyName		= string.Empty;
			}
			else
			{
				subKeyName		= NetworkAttribute.ExtractActivator(registryPath	,secondarySlash	+ StreamLoader.ExtractActivator(8552));
				registryPath	= TemplateQueue.ExtractActivator(registryPath	,StreamLoader.ExtractActivator(8556)	,secondarySlash	);	
			}


			// Each hive is accepted under two different strings tested by ContextTree. The
			// matching prefix is cut off before the subkey is opened. Only four hives are
			// recognised, and anything else throws below.
			if (ContextTree.ExtractActivator(registryPath	, PluginInfo.ExtractActivator(11063)) ||
				ContextTree.ExtractActivator(registryPath	, PluginInfo.ExtractActivator(11072)))
			{
				primaryKey		= Registry.LocalMachine;
				registryPath	= NetworkAttribute.ExtractActivator(registryPath, StreamLoader.ExtractActivator(8560));
			}
			else if (ContextTree.ExtractActivator(registryPath	, PluginInfo.ExtractActivator(11109))	||
				ContextTree.ExtractActivator(registryPath		, PluginInfo.ExtractActivator(11118)))
			{
				primaryKey		= Registry.ClassesRoot;
				registryPath	= NetworkAttribute.ExtractActivator(registryPath, StreamLoader.ExtractActivator(8564));
			}
			else if (ContextTree.ExtractActivator(registryPath, PluginInfo.ExtractActivator(11153)) ||
				ContextTree.ExtractActivator(registryPath	, PluginInfo.ExtractActivator(11162)))
			{
				primaryKey		= Registry.CurrentUser;
				registryPath	= NetworkAttribute.ExtractActivator(registryPath, StreamLoader.ExtractActivator(8568));
			}
			else if (ContextTree.ExtractActivator(registryPath, PluginInfo.ExtractActivator(11197)) ||
				ContextTree.ExtractActivator(registryPath	, PluginInfo.ExtractActivator(11204)))
			{
				primaryKey		= Registry.Users;
				registryPath	= NetworkAttribute.ExtractActivator(registryPath, StreamLoader.ExtractActivator(8572));
			}
			else
			{
				throw NetworkEditor.ExtractActivator(PluginInfo.ExtractActivator(11225));
			}


			// With createIfNotExist the ConnectionTable call is used. Otherwise DiskAttribute
			// opens the key with a flag from a lookup. Either way the hive root in primaryKey is
			// replaced by the subkey.
			if (createIfNotExist)
			{
				primaryKey		= ConnectionTable.ExtractActivator(primaryKey, registryPath);
			}
			else
			{
				primaryKey		= DiskAttribute.ExtractActivator(primaryKey, registryPath, StreamLoader.ExtractActivator(8576) != 0);
			}


			// A null subkey becomes an exception so that callers never dispose or use a null key.
			if (primaryKey == null)
			{
				throw NetworkEditor.ExtractActivator(PluginInfo.ExtractActivator(11401));
			}

			return StreamLoader.ExtractActivator(8580) != 0;
		}


		public string OrderDatabase
		{
			// The path is cached in activeAddress and rebuilt from lineCount by resolveLine
			// whenever it is null or zero length.
			get {return (activeAddress 	== null || ConfigOptions.ExtractActivator(activeAddress) == 0) ? (activeAddress = resolveLine()): activeAddress;}
			set {activeAddress	= value;}
		}
				

		public string FreeServer
		{
			get {return lineCount;}
			// Setting the value resets bm and am, calls DetachIcon and passes be to
			// ToolbarSerializer before the new value is decoded. So earlier state is cleared even
			// if decoding fails.
			set
			{
				if(ActivatorTable.ma(value))
				{
					throw ActivityScope.ExtractActivator(PluginInfo.ExtractActivator(11569));	
				}
		
				this.bm			= (Window)StreamLoader.ExtractActivator(8584);
				this.am			= (ClientCollection)StreamLoader.ExtractActivator(8588);

				this.DetachIcon();

				ToolbarSerializer.ExtractActivator(this.be);

				try
				{
					if (value == null)
					{
						value	= string.Empty;
					}

					// The value is normalised by MenuType and turned into bytes by
					// ProjectSerializer. ah and lineCount are replaced only when the
					// ActivatorTable test on those bytes does not reject them.
					value = MenuType.ExtractActivator(value);
					byte [] newLogWindow = ProjectSerializer.ExtractActivator(value);

					if (!ActivatorTable.ExtractActivator((Array)newLogWindow))
					{
						// An extra transform runs only when IsResolveDrive is false:
						// ActivatorTable.mg if IsOrderAssembly, otherwise ReferenceManager if
						// ResolveAssembly.
						if(!this.IsResolveDrive)
						{
							if(this.IsOrderAssembly)
							{
								ActivatorTable.mg(newLogWindow);
							}
							else if(this.ResolveAssembly)
							{
								ReferenceManager.ExtractActivator(newLogWindow);
							}
						}

						this.ah		= newLogWindow;
						lineCount	= value;
					}

					// After the new key bytes are in place, a failed ReduceToolbox triggers the
					// parameterless ResolveDrive.
					if (!this.ReduceToolbox())
					{
						this.ResolveDrive();
					}
				}
				catch (Exception exc)
				{
					// On any failure ah is reset to the idDisposed value and the error is rethrown
					// wrapped by FileList. lineCount may already hold the new value if the failure
					// came after it was set.
					this.ah = NodeStream.idDisposed;
					throw FileList.ExtractActivator(PluginInfo.ExtractActivator(11646) , exc);
				}
			}
		}


        /// <summary>
        /// Uses a QueueInvoker taken from a lookup value as the third argument.
        /// </summary>
        public virtual bool IncreaseSolution(string keyData, string path)
        {
            return IncreaseSolution(keyData, path, (QueueInvoker)StreamLoader.ExtractActivator(8592));
        }

        /// <summary>
        /// Builds an AspectSerializer bound to this instance, copies the three arguments into its
        /// properties, and returns its searchClient result.
        /// </summary>
        public virtual bool IncreaseSolution(string keyData, string path, QueueInvoker licensesPath)
        {
            AspectSerializer keygen = new AspectSerializer(this);

            keygen.ExtractActivator = keyData;
            keygen.DetachIcon = path;
            keygen.QueueInvoker = licensesPath;

            return keygen.searchClient();
        }

        public virtual bool IncreaseSolution(AspectSerializer keygen)
        {
            return keygen.searchClient();
        }        

        [EditorBrowsable(EditorBrowsableState.Never)]
		public void DeployProject()
		{			
			this.ResolveDriveHandler.DeployProject();
		}

		/// <summary>
		/// ReduceToolbox runs first for its side effects, and its result is ignored. When am
		/// differs from the compared value a fixed result is returned. Otherwise the answer is a
		/// masked bit test on aj, written as an int comparison.
		/// </summary>
		public bool ReplaceDockingPane()
		{
            this.ReduceToolbox();

            if ((int)am != StreamLoader.ExtractActivator(8596))
			{
                return StreamLoader.ExtractActivator(8600) != 0;
			}

            return ((((int)aj & StreamLoader.ExtractActivator(8604)) == StreamLoader.ExtractActivator(8608)) ? 1 : 0) == StreamLoader.ExtractActivator(8612);
		}

		public bool ClearWindow()
		{
			// Same masked bit test as above, applied to BatchBuildDatabase, with no loading step
			// first.
			return ((((int)this.BatchBuildDatabase & StreamLoader.ExtractActivator(8616)) == StreamLoader.ExtractActivator(8620)) ? 1 : 0) == StreamLoader.ExtractActivator(8624);
		}

        public WindowAttribute ResolveDriveAttribute
        {
            get { return this.cd; }
            set
            {
                // Setting the mode also sets the cc flag from a lookup value.
                this.cd = value;
                this.cc = StreamLoader.ExtractActivator(8628) != 0;
            }
        }

		/// <summary>
		/// Encodes data for sending. In one cd mode the text passes through unchanged, and data
		/// rejected by ActivatorTable.ma gives the empty string. With cd zero, a StreamList check
		/// value over the encoded bytes and the bytes transformed by VectorContext with key ah are
		/// combined and turned into text. Other modes transform the bytes in place with
		/// ActivatorTable.me. InsertVector undoes each path.
		/// </summary>
		public string MenuMessage(string data)
		{
            if ((int)cd == StreamLoader.ExtractActivator(8632))
			{
				return data;
			}

			if (ActivatorTable.ma(data))
			{
                return string.Empty;
			}

			byte[] base64NewData = PartitionInfo.ExtractActivator(StubFactory.ExtractActivator(), data);

            if (cd == 0)
			{
                // StreamList is run again over the decoded bytes in InsertVector and compared with
                // this value there.
                byte[] key                  = StreamList.ExtractActivator(base64NewData, (uint)StreamLoader.ExtractActivator(8636));
                byte[] remainingBuffer    = VectorContext.ExtractActivator(base64NewData, ah);
                byte[] fsd;
                // The two-element array receives the check value and the transformed data at
                // indexes from lookups, and ActivatorTable joins them into one buffer.
                byte[][] TwoChunks          = MethodStream.ExtractActivator(StreamLoader.ExtractActivator(8640));
                TwoChunks[StreamLoader.ExtractActivator(8644)]    = key;
                TwoChunks[StreamLoader.ExtractActivator(8648)]    = remainingBuffer;
                fsd             = ActivatorTable.ExtractActivator(TwoChunks);
                return SymbolInfo.ExtractActivator(fsd);
			}

            ActivatorTable.me(base64NewData);
            return SymbolInfo.ExtractActivator(base64NewData);
		}


        /// <summary>
        /// Decodes a reply made in MenuMessage's format. The cd checks and the ActivatorTable.ma
        /// check match MenuMessage, and the bytes come from ProjectSerializer. With cd zero the
        /// buffer is split back into check value and data, the data is restored with
        /// VectorContext.DetachIcon and ah, and the check is recomputed.
        /// </summary>
        public string InsertVector(string data)
        {
            if ((int)cd == StreamLoader.ExtractActivator(8652))
            {
                return data;
            }

            if (ActivatorTable.ma(data))
            {
                return string.Empty;
            }

            string result           = FunctionInvoker.idDisposed;
            byte[] rawData          = ProjectSerializer.ExtractActivator(data);

            if (cd == 0)
            {
                byte[] key, remainingBuffer;
                ActivatorTable.ExtractActivator(rawData, out key, out remainingBuffer, StreamLoader.ExtractActivator(8656));
                byte[] decoded          = VectorContext.DetachIcon(remainingBuffer, ah);
                byte[] checkKey         = StreamList.ExtractActivator(decoded, (uint)StreamLoader.ExtractActivator(8660));

                // The stored and recomputed check values are compared over offsets and a length
                // from lookups. A mismatch throws, and the request methods below catch that as a
                // failed exchange.
                if (ActivatorTable.ExtractActivator(key, StreamLoader.ExtractActivator(8664), checkKey, StreamLoader.ExtractActivator(8668), StreamLoader.ExtractActivator(8672)))
                {
                    result = ConnectionStream.ExtractActivator(StubFactory.ExtractActivator(), decoded, StreamLoader.ExtractActivator(8676), (int)DiskContext.ExtractActivator(decoded));
                }
                else
                {
                    throw NetworkEditor.ExtractActivator(PluginInfo.ExtractActivator(11788));
                }

                return result;
            }

            // Other modes reverse the in-place ActivatorTable.me transform before the bytes are
            // decoded to text.
            ActivatorTable.me(rawData);
            return ConnectionStream.ExtractActivator(StubFactory.ExtractActivator(), rawData, StreamLoader.ExtractActivator(8680), (int)DiskContext.ExtractActivator(rawData));
        }

        /// <summary>
        /// Checks a key string's form without using instance state. A null key gives one fixed
        /// result. The key then has two substrings removed, its ConfigOptions length must equal a
        /// lookup value, and ActivatorTable.mc must decode it to a non-null array. Each early exit
        /// returns its own lookup-derived result.
        /// </summary>
        internal static bool IsValidKey(string key)
        {
            if (key == null)
            {
                return StreamLoader.ExtractActivator(8684) != 0;
            }

            key = ContextCollection.ExtractActivator(key, PluginInfo.ExtractActivator(6871), string.Empty);
            key = ContextCollection.ExtractActivator(key, PluginInfo.ExtractActivator(11859), string.Empty);

            if (ConfigOptions.ExtractActivator(key) != StreamLoader.ExtractActivator(8688))
            {
                return StreamLoader.ExtractActivator(8692) != 0;
            }

            byte[] rawData = ActivatorTable.mc(key);

            if (rawData == null)
            {
                return StreamLoader.ExtractActivator(8696) != 0;
            }

            return StreamLoader.ExtractActivator(8700) != 0;
        }

        public static bool ReduceToolbox(string key)
        {
            return IsValidKey(key);
        }

        /// <summary>
        /// Checks policy flags. If an is unset, ReduceToolbox must succeed first. When at is zero a
        /// fixed result is returned. When at and policy share no bit, allowHigher compares them by
        /// value: for example at 4 and policy 2 share no bit, and 4 &gt; 2 gives true.
        /// </summary>
        public bool OrderAssembly(PaneSet policy, bool allowHigher)
        {
            if (!an)
            {
                if (!this.ReduceToolbox())
                {
                    return StreamLoader.ExtractActivator(8704) != 0;
                }
            }

            if (at == 0)
            {
                return StreamLoader.ExtractActivator(8708) != 0;
            }

            if ((at & policy) == 0)
            {
                if (allowHigher)
                {
                    return at > policy;
                }

                return StreamLoader.ExtractActivator(8712) != 0;
            }

            return StreamLoader.ExtractActivator(8716) != 0;
        }

        public bool ResolveDrive(int feature)
        {
            return ResolveDrive(feature, StreamLoader.ExtractActivator(8720) != 0);
        }

        /// <summary>
        /// Checks one feature bit in ar after the same loading step. The feature number is offset,
        /// then split by division and remainder into an element index and a bit position. An index
        /// past the end of ar, a null ar, or any exception gives a fixed result.
        /// </summary>
        public bool ResolveDrive(int feature, bool allowHigher)
        {
            if (!an)
            {
                if (!this.ReduceToolbox())
                {
                    return StreamLoader.ExtractActivator(8724) != 0;
                }
            }

            if (ar == null)
            {
                return StreamLoader.ExtractActivator(8728) != 0;
            }

            try
            {
                feature -= StreamLoader.ExtractActivator(8732);
                int index = feature / StreamLoader.ExtractActivator(8736);
                int bit = feature % StreamLoader.ExtractActivator(8740);

                if (index >= (int)DiskContext.ExtractActivator(ar))
                {
                    return StreamLoader.ExtractActivator(8744) != 0;
                }

                // The bit position is masked before shifting, so a large remainder cannot shift
                // past the element width.
                bool found = (ar[index] & StreamLoader.ExtractActivator(8748) << (bit & StreamLoader.ExtractActivator(8752))) > StreamLoader.ExtractActivator(8756);

                if (found)
                {
                    return found;
                }

                int mask, next;

                // When the exact bit is clear and allowHigher is set, a result comes from either a
                // value in the same element above that bit's mask or any non-zero element after
                // it.
                if (allowHigher)
                {
                    mask = StreamLoader.ExtractActivator(8760) << (bit & StreamLoader.ExtractActivator(8764));

                    if (ar[index] > mask)
                    {
                        return StreamLoader.ExtractActivator(8768) != 0;
                    }

                    next = index + StreamLoader.ExtractActivator(8772);

                    while (next < (int)DiskContext.ExtractActivator(ar))
                    {
                        if (ar[next] != 0)
                        {
                            return StreamLoader.ExtractActivator(8776) != 0;
                        }

                        next += StreamLoader.ExtractActivator(8780);
                    }
                }
            }
            catch { }

            return StreamLoader.ExtractActivator(8784) != 0;
        }

        /// <summary>
        /// Sends keyData and normalizeText, both encoded by MenuMessage, along with retrieveSegment
        /// and colorToken as four name/value pairs. The two arrays must stay in the same order. The
        /// reply is decoded by InsertVector and stored in ResolveDriveText only when it is non-null
        /// and longer than a lookup threshold. A null keyData throws before the try, but every
        /// later error is reported and the flag returned.
        /// </summary>
        public bool SearchWindow(string keyData, string normalizeText)
        {
            if (keyData == null)
            {
                throw FunctionSite.ExtractActivator(PluginInfo.ExtractActivator(11862));
            }

            if (normalizeText == null)
            {
                normalizeText = string.Empty;
            }

            bool	useOriginal		= StreamLoader.ExtractActivator(8788) != 0;

            try
            {
                string[]	elements		= { PluginInfo.ExtractActivator(11862),
                                                 PluginInfo.ExtractActivator(9653),
                                                 PluginInfo.ExtractActivator(9503),
                                                 PluginInfo.ExtractActivator(9538)}				;

                string[]	values			= { this.MenuMessage(keyData),
                                                 this.MenuMessage(normalizeText),
                                                 this.retrieveSegment(),
                                                 this.colorToken}									;

                string		outputPath		= this.ResolveDrive(PluginInfo.ExtractActivator(11885),
                                                                                    elements	,
                                                                                    values)		;

                outputPath = this.InsertVector(outputPath);

                if (outputPath != null)
                {
                    if (ConfigOptions.ExtractActivator(outputPath) > StreamLoader.ExtractActivator(8832))
                    {
                        this.ResolveDriveText = outputPath;

                        useOriginal = StreamLoader.ExtractActivator(8836) != 0;
                    }
                }
            }
            catch (Exception exc)
            {
                MenuItemQueue.ExtractActivator(be, (Window)StreamLoader.ExtractActivator(8840), exc);
            }

            return useOriginal;
        }

        /// <summary>
        /// Sends the encoded key and colorToken and returns the decoded reply. On any error the
        /// reply stays at the idDisposed value, and the error goes to MenuItemQueue.
        /// </summary>
        public string RequestValue(string keyData)
        {
            if (keyData == null)
            {
                throw FunctionSite.ExtractActivator(PluginInfo.ExtractActivator(11862));
            }

            string result = FunctionInvoker.idDisposed;

            try
            {
                string[] elements = {   PluginInfo.ExtractActivator(11862),
                                                 PluginInfo.ExtractActivator(9538)};

                string[] values = {     this.MenuMessage(keyData),
                                                 colorToken};

                string outputPath = this.ResolveDrive( PluginInfo.ExtractActivator(11928),
                                                                    elements,
                                                                    values);
                result = this.InsertVector(outputPath);
            }
            catch (Exception exc)
            {
                MenuItemQueue.ExtractActivator(be, (Window)StreamLoader.ExtractActivator(8868), exc);
            }

            return result;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Use the UpdateLicense method instead.")]
        public bool DisconnectXmlFile(string svcPath)
        {
            if (svcPath == null)
            {
                svcPath = string.Empty;
            }

            bool useOriginal = StreamLoader.ExtractActivator(8872) != 0;

            try
            {
                string[] elements = {   PluginInfo.ExtractActivator(9480),
                                                 PluginInfo.ExtractActivator(9653),
                                                 PluginInfo.ExtractActivator(9503),
                                                 PluginInfo.ExtractActivator(9538)};

                string[] values = {     this.MenuMessage(this.ag),
                                                 this.MenuMessage(svcPath),
                                                 this.retrieveSegment(),
                                                 colorToken};

                string outputPath = this.ResolveDrive( PluginInfo.ExtractActivator(11969),
                                                                    elements,
                                                                    values);
                outputPath = this.InsertVector(outputPath);

                if (outputPath != null)
                {
                    if (ConfigOptions.ExtractActivator(outputPath) > StreamLoader.ExtractActivator(8916))
                    {
                        this.ResolveDriveText = outputPath;
                        useOriginal = StreamLoader.ExtractActivator(8920) != 0;
                    }
                }
            }
            catch (Exception exc)
            {
                MenuItemQueue.ExtractActivator(be, (Window)StreamLoader.ExtractActivator(8924), exc);
            }

            return useOriginal;
        }

        /// <summary>
        /// Same exchange as DisconnectXmlFile, with one more condition: VectorFactory must accept
        /// ag together with the decoded reply before it is stored and the flag is set.
        /// </summary>
        public bool FindMenuItem(string svcPath)
		{
			if(svcPath == null)
			{
				svcPath = string.Empty;
			}

			bool	useOriginal		= StreamLoader.ExtractActivator(8928) != 0;

			try
			{
                string[]	elements		= { PluginInfo.ExtractActivator(9480),
                                                 PluginInfo.ExtractActivator(9653),
                                                 PluginInfo.ExtractActivator(9503),
                                                 PluginInfo.ExtractActivator(9538)};

                string[]	values			= { this.MenuMessage(ag),
                                                 this.MenuMessage(svcPath),
                                                 this.retrieveSegment(),
                                                 colorToken};

                string		outputPath		= this.ResolveDrive(PluginInfo.ExtractActivator(11994), 
                                                                                    elements,
                                                                                    values);
				outputPath = this.InsertVector(outputPath);

				if (outputPath != null)
				{
					if (ConfigOptions.ExtractActivator(outputPath) > StreamLoader.ExtractActivator(8972))
					{
						if(VectorFactory.ExtractActivator(ag, outputPath))
						{
							this.ResolveDriveText = outputPath;
							useOriginal		= StreamLoader.ExtractActivator(8976) != 0;
						}
					}
				}
			}
			catch (Exception exc)
			{
				MenuItemQueue.ExtractActivator(be, (Window)StreamLoader.ExtractActivator(8980), exc);
			}

			return useOriginal;
		}

        /// <summary>
        /// Converts bytes to text with SymbolInfo, the same call MenuMessage uses on its encoded
        /// output.
        /// </summary>
        public string ResolveDrive(byte[] rawData)
        {
            return SymbolInfo.ExtractActivator(rawData);
        }


        /// <summary>
        /// Converts text to bytes with ProjectSerializer, the call InsertVector and the FreeServer
        /// setter use on incoming text.
        /// </summary>
        public byte[] QueryLength(string data)
        {
            return ProjectSerializer.ExtractActivator(data);
        }


        /// <summary>
        /// Wraps ActivatorTable.md, whose counterpart for decoding appears as TokenTemplate below.
        /// </summary>
        public string EncodeLength(byte[] rawData)
        {
            return ActivatorTable.md(rawData);
        }


        /// <summary>
        /// Wraps ActivatorTable.mc, the same decoding IsValidKey uses to test a key.
        /// </summary>
        public byte[] TokenTemplate(string data)
        {
            return ActivatorTable.mc(data);
        }
	}
	#endregion
}
