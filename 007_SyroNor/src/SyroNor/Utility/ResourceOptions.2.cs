/*
 * Holds the event accessors, lazily created helpers and network exchanges of ResourceOptions, and
 * the parser that loads its fields from a byte buffer. ViewPage(string, string[], string[]) is the
 * one HTTP path. BuildAction, NavigatePlugin, BatchBuildQueue, DeleteNode and ViewPage(string,
 * string) each build matching arrays of names and values, post them through it, and pass the reply
 * through the string overload of DisposeQueue. Several callers record failures in the ba map under
 * a fixed RegistryService key, and ViewPage(RegistryService) reads them back. The bit masks in bi
 * and aj gate which calls proceed and which buffer fields FindSolution reads.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Xml;

namespace SyroNor.Utility
{
	internal partial class ResourceOptions
	{
		/// <summary>
		/// The accessor locks on the instance, and Delegate.Combine appends the handler to the bd
		/// chain, so subscribing the same handler twice makes it run twice.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized), SpecialName]
		public void add_ViewPage(EventHandler e)
		{
			bd = (EventHandler)Delegate.Combine(bd, e);
		}

		/// <summary>
		/// Delegate.Remove takes out the last matching occurrence, and removing a handler that was
		/// never added leaves bd unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized), SpecialName]
		public void remove_ViewPage(EventHandler e)
		{
			bd = (EventHandler)Delegate.Remove(bd, e);
		}

		/// <summary>
		/// Detaches be and clears it, swallowing any exception; be stays set when DetachAddin
		/// throws, because the null assignment comes after that call.
		/// </summary>
		private void ViewControl()
		{
			try
			{
				if (be != null)
				{
					be.DetachAddin();
					be = null;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// This works like the ViewPage accessor but targets the bf delegate chain.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized), SpecialName]
		public void add_BuildClient(EventHandler e)
		{
			bf = (EventHandler)Delegate.Combine(bf, e);
		}

		[MethodImpl(MethodImplOptions.Synchronized), SpecialName]
		public void remove_BuildClient(EventHandler e)
		{
			bf = (EventHandler)Delegate.Remove(bf, e);
		}

		/// <summary>
		/// Works like ViewControl but on bg: the field is cleared only after DetachAddin returns,
		/// and errors are swallowed.
		/// </summary>
		private void RefreshPartition()
		{
			try
			{
				if (bg != null)
				{
					bg.DetachAddin();
					bg = null;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// When flag is true, bh first receives a value from WindowSettings before
		/// OutlineInvoker.GenerateCondition handles it; bh is cleared only if both calls succeed,
		/// since any exception is swallowed before the null assignment.
		/// </summary>
		private void DisposeQueue(bool
			flag)
		{
			try
			{
				if (bh != null)
				{
					if (flag)
					{
						bh.GenerateCondition(WindowSettings.GenerateCondition(6488));
					}

					OutlineInvoker.GenerateCondition(bh);
					bh = null;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Each read runs ToggleRegistry first, which may call jk(), so reading this property can
		/// change state before bi is returned.
		/// </summary>
		public virtual RegistryService RemoveMemory
		{
			get { ToggleRegistry(); return bi; }
		}

		/// <summary>
		/// Returns the exception stored for key e by BuildAction, BatchBuildQueue or
		/// ViewPage(string, string), or null when no entry exists for that key.
		/// </summary>
		public Exception ViewPage(RegistryService e)
		{
			if (ba.ContainsKey(e))
			{
				return (Exception)ba[e];
			}

			return null;
		}

		/// <summary>
		/// jk() runs only when bi equals this value as a whole (an equality test, not a bit test),
		/// and its result is discarded.
		/// </summary>
		internal void ToggleRegistry()
		{
			if ((int)bi == WindowSettings.GenerateCondition(6492))
			{
				RegistryService result = jk();
			}
		}

		/// <summary>
		/// Creates bj on the first call through the virtual CheckPartition, so a subclass can
		/// supply its own ConditionStack; every later call returns that same instance.
		/// </summary>
		[SpecialName]
		internal ConditionStack get_ViewPage()
		{
			if (bj == null)
			{
				bj = CheckPartition();
			}

			return bj;
		}

		internal virtual ConditionStack CheckPartition()
		{
			return new ConditionStack(this);
		}

		/// <summary>
		/// Lazily creates bk through the virtual SelectWindow on first use and returns the cached
		/// instance after that.
		/// </summary>
		internal FormLayout GetFormLayout()
		{
			if (bk == null)
			{
				bk = SelectWindow();
			}

			return bk;
		}

		internal virtual FormLayout SelectWindow()
		{
			return new FormLayout(this);
		}

		/// <summary>
		/// When ContextEditor.lh accepts the argument, this returns get_DeleteNode(). Otherwise it
		/// looks up a value with GeneratePlugin and converts it with
		/// FunctionSite.GenerateCondition. A null lookup or any exception falls through to a fixed
		/// default.
		/// </summary>
		public virtual int ToggleReference(string
			contextDesigner)
		{
			if (ContextEditor.lh(contextDesigner))
			{
				return get_DeleteNode();
			}

			try
			{
				string commandItemOptions = GeneratePlugin(contextDesigner, TextFileDictionary.GenerateCondition(9017));

				if (commandItemOptions != null)
				{
					return FunctionSite.GenerateCondition(commandItemOptions);
				}
			}
			catch
			{
			}

			return WindowSettings.GenerateCondition(6496);
		}

		/// <summary>
		/// bl is combined with ag through TextFileSite.GenerateCondition to form the first value
		/// posted by BuildAction, NavigatePlugin and DeleteNode.
		/// </summary>
		[SpecialName]
		public string get_ToggleRegistry()
		{
			return
				bl;
		}

		[SpecialName]
		public void set_ToggleRegistry(string
			e)
		{
			bl = e;
		}

		/// <summary>
		/// This bit is set before the request, so it stays in bi even when the request or parsing
		/// fails.
		/// </summary>
		private void BuildAction()
		{
			bi = (RegistryService)((int)bi | WindowSettings.GenerateCondition(6500));

			try
			{
				// The names in e and the values in @do are built in matching order, so adding a
				// field means inserting into both arrays at the same position.
				string[]
					e =
					{
						TextFileDictionary.GenerateCondition(9020),
						TextFileDictionary.GenerateCondition(9043),
						TextFileDictionary.GenerateCondition(9078)
					};

				string[]
					@do =
					{
						FindSolution(TextFileSite.GenerateCondition(ag, TextFileDictionary.GenerateCondition(9017), bl)),
						CommandLoader.GenerateCondition(EnableStream()),
						pathEnabled
					};

				// Each step below runs only when ContextEditor.lh rejects the current reply, both
				// before and after DisposeQueue transforms it.
				string input = ViewPage(TextFileDictionary.GenerateCondition(9111), e, @do);

				if (!ContextEditor.lh(input))
				{
					input = DisposeQueue(input);

					if (!ContextEditor.lh(input))
					{
						// When ControlStream matches the reply, this only adds another bit to bi,
						// and no ResourceOptions is built from the reply.
						if (ControlStream.GenerateCondition(input, ConnectionType.GenerateCondition((RegistryService)WindowSettings.GenerateCondition(6536))))
						{
							bi = (RegistryService)((int)bi | WindowSettings.GenerateCondition(6540));
						}
						else
						{
							ResourceOptions
								ssInfo = new ResourceOptions(input, pathDisposed);

							if (ssInfo != null)
							{
								// The reply is parsed into a new instance, and its data is copied
								// in only when that instance's UpdateToolbar succeeds.
								if (ssInfo.UpdateToolbar())
								{
									// While bm is true, DeleteNode returns at once, so the copy
									// done by InsertTemplate cannot trigger a request of its own.
									bm = true;

									InsertTemplate(ssInfo);

									bm = false;

									// This replaces bi as a whole, discarding the bits set earlier
									// in this method.
									bi = (RegistryService)WindowSettings.GenerateCondition(6552);

									// QuoteProject runs unless get_OpenDockingPane is true and
									// get_BatchBuildActivity is false.
									if (get_OpenDockingPane())
									{
										if (get_BatchBuildActivity())
										{
											bool

												Timesheet = QuoteProject();
										}
									}
									else
									{
										bool

											filtered = QuoteProject();
									}

									bool
										result = JoinPackage();
								}
							}
						}
					}
				}
			}
			catch (Exception
				ex)
			{
				// Only the latest failure is kept under this key, because a later exception
				// overwrites the entry.
				ba[(RegistryService)WindowSettings.GenerateCondition(6556)] = ex;
			}
		}

		/// <summary>
		/// Sends the same request as BuildAction but leaves bi alone and has no exception handling,
		/// so network or parse errors reach the caller. Returns true only when the reply parses
		/// into an instance whose UpdateToolbar succeeds.
		/// </summary>
		private bool NavigatePlugin()
		{
			string[]
				e =
				{
					TextFileDictionary.GenerateCondition(9020),
					TextFileDictionary.GenerateCondition(9043),
					TextFileDictionary.GenerateCondition(9078)
				};

			string[]
				@do =
				{
					FindSolution(TextFileSite.GenerateCondition(ag, TextFileDictionary.GenerateCondition(9017), bl)),
					CommandLoader.GenerateCondition(EnableStream()),
					pathEnabled
				};

			string input = ViewPage(TextFileDictionary.GenerateCondition(9111), e, @do);

			if (!ContextEditor.lh(input))
			{
				input = DisposeQueue(input);

				if (!ContextEditor.lh(input))
				{
					ResourceOptions
						ssInfo = new ResourceOptions(input, pathDisposed);

					if (ssInfo != null)
					{
						if (ssInfo.UpdateToolbar())
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Uses a different query name, and its first value comes from ag alone rather than ag
		/// combined with bl. The bit set here stays in bi unless PartitionProvider accepts the
		/// processed reply; on success, bi is masked with the AND below.
		/// </summary>
		private void BatchBuildQueue()
		{
			bi = (RegistryService)((int)bi | WindowSettings.GenerateCondition(6600));

			try
			{
				string[]
					e =
					{
						TextFileDictionary.GenerateCondition(9020),
						TextFileDictionary.GenerateCondition(9043),
						TextFileDictionary.GenerateCondition(9078)
					};

				string[]
					@do =
					{
						FindSolution(ag),
						CommandLoader.GenerateCondition(EnableStream()),
						pathEnabled
					};

				string input = ViewPage(TextFileDictionary.GenerateCondition(9128), e, @do);

				if (!ContextEditor.lh(input))
				{
					input = DisposeQueue(input);

					if (!ContextEditor.lh(input))
					{
						bool succeeded = PartitionProvider.GenerateCondition(input);

						if (succeeded)
						{
							bi = (RegistryService)((int)bi & WindowSettings.GenerateCondition(6636));
						}
					}
				}
			}
			catch (Exception
				ex)
			{
				ba[(RegistryService)WindowSettings.GenerateCondition(6640)] = ex;
			}
		}

		/// <summary>
		/// bn is the flag that DeleteNode checks when the third aj bit group does not match.
		/// </summary>
		[SpecialName]
		public bool get_SortPackage()
		{
			return bn;
		}

		[SpecialName]
		public void set_SortPackage(bool
			e)
		{
			bn = e;
		}

		/// <summary>
		/// Sends a request only when bm is false, the first aj bit group matches, the second group
		/// matches or cf is set, the third matches or bn is set, and none of the masked bits in bi
		/// is set. The reply is discarded, and all exceptions are swallowed.
		/// </summary>
		internal void DeleteNode()
		{
			if (bm)
			{
				return;
			}

			try
			{
				if (((int)aj & WindowSettings.GenerateCondition(6644)) !=
					WindowSettings.GenerateCondition(6648))
				{
					return;
				}

				if (((int)aj & WindowSettings.GenerateCondition(6652)) != WindowSettings.GenerateCondition(6656))
				{
					if (!cf)
					{
						return;
					}
				}

				if (((int)aj & WindowSettings.GenerateCondition(6660)) != WindowSettings.GenerateCondition(6664))
				{
					if (!bn)
					{
						return;
					}
				}

				if (((int)bi & WindowSettings.GenerateCondition(6668)) != 0)
				{
					return;
				}

				string[]
					e =
					{
						TextFileDictionary.GenerateCondition(9020),
						TextFileDictionary.GenerateCondition(9043),
						TextFileDictionary.GenerateCondition(9078)
					};

				string[]
					@do =
					{
						FindSolution(TextFileSite.GenerateCondition(ag, TextFileDictionary.GenerateCondition(9017), bl)),
						CommandLoader.GenerateCondition(EnableStream()),
						pathEnabled
					};

				string
					ewiResult = ViewPage(TextFileDictionary.GenerateCondition(9159), e, @do);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Same as ViewPage(eventArgs, settings) with an empty second value.
		/// </summary>
		public OutlineLayout jr(string
			eventArgs)
		{
			return ViewPage(eventArgs, string.Empty);
		}

		/// <summary>
		/// Returns a fixed rejection value when kd refuses eventArgs. Unlike the other callers, it
		/// posts four name/value pairs.
		/// </summary>
		public OutlineLayout ViewPage(string
			eventArgs, string
			settings)
		{
			try
			{
				if (!kd(eventArgs))
				{
					return (OutlineLayout)WindowSettings.GenerateCondition(6704);
				}

				string[]
					e =
					{
						TextFileDictionary.GenerateCondition(9180),
						TextFileDictionary.GenerateCondition(9043),
						TextFileDictionary.GenerateCondition(9193),
						TextFileDictionary.GenerateCondition(9078)
					};

				string[]
					@do =
					{
						FindSolution(eventArgs),
						CommandLoader.GenerateCondition(EnableStream()),
						FindSolution(settings),
						pathEnabled
					};

				string input = ViewPage(TextFileDictionary.GenerateCondition(9210), e, @do);
				// Here the reply goes through DisposeQueue with no empty check first; a null
				// result, or one no longer than the threshold, leads to the fallback return.
				input = DisposeQueue(input);

				if (input != null)
				{
					if (input.Length > WindowSettings.GenerateCondition(6748))
					{
						// The reply is stored through set_ViewPage only on this success path.
						set_ViewPage(input);

						return (OutlineLayout)WindowSettings.GenerateCondition(6752);
					}
				}
			}
			catch (Exception
				ex)
			{
				// The exception is recorded and the method then returns the same fallback value as
				// an empty reply.
				ba[(RegistryService)WindowSettings.GenerateCondition(6756)] = ex;
			}

			return (OutlineLayout)WindowSettings.GenerateCondition(6760);
		}

		/// <summary>
		/// An empty virtual hook, called on each request right after it is created. Method and
		/// ContentType are assigned after it runs, so values the hook sets for those two properties
		/// are overwritten.
		/// </summary>
		public virtual void ReduceDomain(HttpWebRequest
			xmlhttp)
		{
		}

		[MethodImpl(MethodImplOptions.PreserveSig)]
		public string ViewPage(string
			query, string[] fileindex, string[] numBytes)
		{
			// Throws before any network work when cancelPosition is null or empty.
			if (cancelPosition == null ||
				cancelPosition.Length == 0)
			{
				throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(9239));
			}

			string target = ContextEditor.DetachAddin(cancelPosition, query);

			HttpWebRequest xmlhttp = StoreTable.GenerateCondition(ResourceResolver.GenerateCondition(target));

			ReduceDomain(xmlhttp);

			xmlhttp.Method = TextFileDictionary.GenerateCondition(9441);

			xmlhttp.ContentType = TextFileDictionary.GenerateCondition(9450);

			string postString = ContextEditor.GenerateCondition(fileindex, numBytes);

			// The encoding object comes from Selection.GenerateCondition() and turns the body
			// string into the bytes counted for ContentLength.
			byte[] bytes = DatabaseService.GenerateCondition(Selection.GenerateCondition(), postString);

			xmlhttp.ContentLength = bytes.Length;

			// ContentLength is always set, but the request stream is opened and written only when
			// the body exceeds this length.
			if (bytes.Length > WindowSettings.GenerateCondition(6764))
			{
				Stream writedata = xmlhttp.GetRequestStream();
				writedata.Write(bytes, 0, bytes.Length);
				writedata.Close();
			}

			// These are declared outside the try so the finally block can close whichever of them
			// was opened, even when ReadToEnd or XML handling throws.
			WebResponse response = null;

			string result = null;

			StreamReader
				webStream = null;

			try
			{
				response = xmlhttp.GetResponse();
				webStream = new StreamReader(response.GetResponseStream());
				result = webStream.ReadToEnd();

				// Only replies longer than the threshold are treated as XML. With a null
				// XmlResolver, LoadXml does not fetch external resources that the document refers
				// to.
				if (result.Length > WindowSettings.GenerateCondition(6772))
				{
					try
					{
						XmlDocument
							resultDoc = new XmlDocument();
						resultDoc.XmlResolver = null;
						resultDoc.LoadXml(result);
						result = XmlFileInvoker.GenerateCondition(DiskManager.GenerateCondition(resultDoc));
					}
					catch
					{
						// Any failure in loading or extracting the XML is replaced by this
						// exception, and the original error is not passed along.
						throw ReferenceToken.GenerateCondition(TextFileDictionary.GenerateCondition(9517));
					}
				}
			}
			finally
			{
				if (webStream != null)
				{
					webStream.Close();
				}

				if (response != null)
				{
					response.Close();
				}
			}

			// The check runs after both streams are closed. On a match, the exception is built
			// from the result and the marker's length.
			if (AssemblyContext.GenerateCondition(result, TextFileDictionary.GenerateCondition(9550)))
			{
				throw new DriveHelper(PluginProvider.GenerateCondition(result, TextFileDictionary.GenerateCondition(9550).Length));
			}

			return result;
		}

		/// <summary>
		/// UpdateToolbar runs first for its side effects and its result is ignored; the bit test
		/// becomes 1 or 0, which is then compared with a fixed value.
		/// </summary>
		[SpecialName]
		public bool get_OpenAssembly()
		{
			bool

				flag = UpdateToolbar();
			return (((int)aj & WindowSettings.GenerateCondition(6776)) == WindowSettings.GenerateCondition(6780) ? 1 : 0) == WindowSettings.GenerateCondition(6784);
		}

		/// <summary>
		/// Throws unless an is set; true ORs a bit into aj and false masks it out.
		/// </summary>
		[SpecialName]
		public void set_OpenAssembly(bool
			e)
		{
			if (!an)
			{
				throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
			}

			if (e)
			{
				aj = (SymbolEditor)((int)aj | WindowSettings.GenerateCondition(6788));
			}
			else
			{
				aj = (SymbolEditor)((int)aj & WindowSettings.GenerateCondition(6792));
			}
		}

		/// <summary>
		/// Reads fields from documentType in sequence, using eventTarget as a cursor that starts at
		/// a fixed offset. The aj value read first decides which optional blocks follow. Each field
		/// is reset to its default before its bit is tested, so absent blocks never keep values
		/// from an earlier call.
		/// </summary>
		internal void FindSolution(byte[]
			documentType)
		{
			int
				eventTarget = WindowSettings.GenerateCondition(6796);

			aj = (SymbolEditor)FileEventArgs.GenerateCondition(documentType, eventTarget);

			// The cursor moves past a block only when that block is present, so the order of the
			// blocks below must match the layout of the buffer.
			eventTarget += WindowSettings.GenerateCondition(6800);

			at = (SymbolHelper)WindowSettings.GenerateCondition(6804);

			if (((int)aj & WindowSettings.GenerateCondition(6808)) != WindowSettings.GenerateCondition(6812))
			{
				at = (SymbolHelper)(int)FileEventArgs.GenerateCondition(documentType, eventTarget);

				eventTarget += WindowSettings.GenerateCondition(6816);
			}

			au = DateTime.MinValue;

			if (((int)aj & WindowSettings.GenerateCondition(6820)) != WindowSettings.GenerateCondition(6824))
			{
				long
					provider = BuilderEditor.GenerateCondition(documentType, eventTarget);

				au = ToolboxHelper.GenerateCondition(provider);

				eventTarget += WindowSettings.GenerateCondition(6828);
			}

			av = DateTime.MaxValue;

			if (((int)aj & WindowSettings.GenerateCondition(6832)) != WindowSettings.GenerateCondition(6836))
			{
				long

					result = BuilderEditor.GenerateCondition(documentType, eventTarget);

				av = ToolboxHelper.GenerateCondition(result);

				eventTarget += WindowSettings.GenerateCondition(6840);
			}

			ay = null;

			if (((int)aj & WindowSettings.GenerateCondition(6844)) != WindowSettings.GenerateCondition(6848))
			{
				// Length-prefixed block: the length read here sizes the new array, the copy and
				// the cursor advance. For example, a length of 5 copies five bytes and moves the
				// cursor five more past the prefix.
				int
					componentDesigner = DatabaseCollection.GenerateCondition(documentType, eventTarget);

				eventTarget += WindowSettings.GenerateCondition(6852);

				ay = TemplateDesigner.GenerateCondition(componentDesigner);

				ViewProvider.GenerateCondition(documentType, eventTarget, ay, WindowSettings.GenerateCondition(6856), componentDesigner);

				eventTarget += componentDesigner;
			}

			childManager = (short)WindowSettings.GenerateCondition(6860);

			if (((int)aj & WindowSettings.GenerateCondition(6864)) != WindowSettings.GenerateCondition(6868))
			{
				childManager = DatabaseCollection.GenerateCondition(documentType, eventTarget);

				eventTarget += WindowSettings.GenerateCondition(6872);
			}

			nameLength = (short)WindowSettings.GenerateCondition(6876);

			if (((int)aj & WindowSettings.GenerateCondition(6880)) != WindowSettings.GenerateCondition(6884))
			{
				nameLength = DatabaseCollection.GenerateCondition(documentType, eventTarget);

				eventTarget += WindowSettings.GenerateCondition(6888);
			}

			rootData = (short)WindowSettings.GenerateCondition(6892);

			if (((int)aj & WindowSettings.GenerateCondition(6896)) != WindowSettings.GenerateCondition(6900))
			{
				rootData = DatabaseCollection.GenerateCondition(documentType, eventTarget);

				eventTarget += WindowSettings.GenerateCondition(6904);
			}

			filterToken = (short)WindowSettings.GenerateCondition(6908);

			if (((int)aj & WindowSettings.GenerateCondition(6912)) != WindowSettings.GenerateCondition(6916))
			{
				filterToken = DatabaseCollection.GenerateCondition(documentType, eventTarget);

				eventTarget += WindowSettings.GenerateCondition(6920);
			}

			ap = (short)WindowSettings.GenerateCondition(6924);

			if (((int)aj & WindowSettings.GenerateCondition(6928)) != WindowSettings.GenerateCondition(6932))
			{
				ap = documentType[eventTarget];

				eventTarget += WindowSettings.GenerateCondition(6936);
			}

			aq = (short)WindowSettings.GenerateCondition(6940);

			if (((int)aj & WindowSettings.GenerateCondition(6944)) != WindowSettings.GenerateCondition(6948))
			{
				aq = DatabaseCollection.GenerateCondition(documentType, eventTarget);

				eventTarget += WindowSettings.GenerateCondition(6952);
			}

			parentLog = (short)WindowSettings.GenerateCondition(6956);

			if (((int)aj & WindowSettings.GenerateCondition(6960)) != WindowSettings.GenerateCondition(6964))
			{
				parentLog = DatabaseCollection.GenerateCondition(documentType, eventTarget);

				eventTarget += WindowSettings.GenerateCondition(6968);
			}

			ao = (short)WindowSettings.GenerateCondition(6972);

			if (((int)aj & WindowSettings.GenerateCondition(6976)) != WindowSettings.GenerateCondition(6980))
			{
				ao = DatabaseCollection.GenerateCondition(documentType, eventTarget);

				eventTarget += WindowSettings.GenerateCondition(6984);
			}

			ax = string.Empty;

			if (((int)aj & WindowSettings.GenerateCondition(6988)) !=
				WindowSettings.GenerateCondition(6992))
			{
				// The cursor skips the length prefix even when the text is empty, and the string
				// is decoded only when the length exceeds the threshold.
				int
					settings = MenuConverter.GenerateCondition(documentType, eventTarget);

				eventTarget += WindowSettings.GenerateCondition(6996);

				if (settings > WindowSettings.GenerateCondition(7000))
				{
					ax = ConnectionLayout.GenerateCondition(ConfigSettings.GenerateCondition(), documentType, eventTarget, settings);
					eventTarget += settings;
				}
			}

			ai = null;

			// This block needs one aj bit set and a second bit group to match. Its size is
			// ProcessSite.DetachAddin(ah) divided by a constant, and that one quotient is used for
			// the allocation, the copy and the cursor advance.
			if (((int)aj & WindowSettings.GenerateCondition(7004)) != WindowSettings.GenerateCondition(7008) &&
				((int)aj & WindowSettings.GenerateCondition(7012)) == WindowSettings.GenerateCondition(7016))
			{
				int
					componentLayout = ProcessSite.DetachAddin(ah);

				ai = TemplateDesigner.GenerateCondition(componentLayout / WindowSettings.GenerateCondition(7020));

				ViewProvider.GenerateCondition(documentType, eventTarget, ai, WindowSettings.GenerateCondition(7024), componentLayout / WindowSettings.GenerateCondition(7028));

				eventTarget += componentLayout / WindowSettings.GenerateCondition(7032);
			}

			br = null;

			if (((int)aj & WindowSettings.GenerateCondition(7036)) != WindowSettings.GenerateCondition(7040))
			{
				// The rest of the buffer is wrapped in a stream. The flags in bq decide which
				// optional values follow, and the four integers keep their defaults unless their
				// flag is set.
				br = OutlineTree.GenerateCondition();

				MemoryStream ms = LineEditor.GenerateCondition(documentType, eventTarget, documentType.Length - eventTarget, WindowSettings.GenerateCondition(7044) != 0);

				BinaryReader reader = MemoryDesigner.GenerateCondition(ms, ConfigSettings.GenerateCondition());

				bq = (OptionsSerializer)ProjectTree.GenerateCondition(reader);

				if (((int)bq & WindowSettings.GenerateCondition(7048)) != 0)
				{
					FormTable.GenerateCondition(br, DomainContext.GenerateCondition(reader));
				}

				int iAutoDelete = WindowSettings.GenerateCondition(7052);

				int iResolveRemote = WindowSettings.GenerateCondition(7056);

				int iResolveQueue = WindowSettings.GenerateCondition(7060);

				int iAsync = WindowSettings.GenerateCondition(7064);

				if (((int)bq & WindowSettings.GenerateCondition(7068)) != 0)
				{
					iAutoDelete = MethodOptions.GenerateCondition(reader);
				}

				if (((int)bq & WindowSettings.GenerateCondition(7072)) != 0)
				{
					iResolveRemote = MethodOptions.GenerateCondition(reader);
				}

				if (((int)bq & WindowSettings.GenerateCondition(7076)) != 0)
				{
					iResolveQueue = MethodOptions.GenerateCondition(reader);
				}

				if (((int)bq & WindowSettings.GenerateCondition(7080)) != 0)
				{
					iAsync = MethodOptions.GenerateCondition(reader);
				}

				BuilderLayout.GenerateCondition(br, DirectorySite.GenerateCondition(iAutoDelete, iResolveRemote, iResolveQueue, iAsync));

				if (((int)bq & WindowSettings.GenerateCondition(7084)) != 0)
				{
					byte[] menuitemProps = ToolbarList.GenerateCondition(reader, WindowSettings.GenerateCondition(7088));

					if (menuitemProps != null)
					{
						BuilderCollection.GenerateCondition(br, menuitemProps);
					}
				}

				// The cursor advances by the amount that DriveDictionary.GenerateCondition reports
				// for the stream, so the fields after this block are read from where the stream
				// reading ended.
				eventTarget += (int)DriveDictionary.GenerateCondition(ms);
			}

			handlerID = null;

			if (((int)aj & WindowSettings.GenerateCondition(7092)) != WindowSettings.GenerateCondition(7096))
			{
				int
					runDesigner = MenuConverter.GenerateCondition(documentType, eventTarget);

				eventTarget += WindowSettings.GenerateCondition(7100);

				if (runDesigner > WindowSettings.GenerateCondition(7104))
				{
					handlerID = ConnectionLayout.GenerateCondition(ConfigSettings.GenerateCondition(), documentType, eventTarget, runDesigner);
					eventTarget += runDesigner;
				}
			}

			ar = null;

			if (((int)aj & WindowSettings.GenerateCondition(7108)) != WindowSettings.GenerateCondition(7112))
			{
				// The length of this block is a single byte, so it cannot exceed 255.
				int
					windowLayout = documentType[eventTarget];

				eventTarget += WindowSettings.GenerateCondition(7116);

				ar = TemplateDesigner.GenerateCondition(windowLayout);

				MenuOptions.GenerateCondition(documentType, eventTarget, ar, WindowSettings.GenerateCondition(7120), windowLayout);

				eventTarget += windowLayout;

				// When the block is present and this bit group matches, at is recalculated from
				// ar; when the block is absent and at is nonzero, ar is rebuilt from at instead.
				if (((int)aj & WindowSettings.GenerateCondition(7124)) == WindowSettings.GenerateCondition(7128))
				{
					at = ContextEditor.lm(ar);
				}
			}
			else if ((int)at != 0)
			{
				ar = ConfigStream.GenerateCondition((uint)(int)at);
			}

			// aw is reset by reference first, so it holds the reset state when its block is
			// absent.
			AddinToken.GenerateCondition(ref aw);

			if (((int)aj & WindowSettings.GenerateCondition(7132)) != WindowSettings.GenerateCondition(7136))
			{
				ProcessQueue.GenerateCondition(ref aw, BuilderEditor.GenerateCondition(documentType, eventTarget));

				eventTarget += WindowSettings.GenerateCondition(7140);
			}

			bp = null;

			if (((int)aj & WindowSettings.GenerateCondition(7144)) != WindowSettings.GenerateCondition(7148))
			{
				int
					textLoader = MenuConverter.GenerateCondition(documentType, eventTarget);

				eventTarget += WindowSettings.GenerateCondition(7152);

				if (textLoader > WindowSettings.GenerateCondition(7156))
				{
					bp = ConnectionLayout.GenerateCondition(ConfigSettings.GenerateCondition(), documentType, eventTarget, textLoader);
					eventTarget += textLoader;
				}
			}

			bz = WindowSettings.GenerateCondition(7160);

			if (((int)aj & WindowSettings.GenerateCondition(7164)) != WindowSettings.GenerateCondition(7168))
			{
				bz = Reference.GenerateCondition(documentType, eventTarget);

				eventTarget += WindowSettings.GenerateCondition(7172);
			}

			ak = (ImageStack)WindowSettings.GenerateCondition(7176);

			if (((int)aj & WindowSettings.GenerateCondition(7180)) != WindowSettings.GenerateCondition(7184))
			{
				ak = (ImageStack)documentType[eventTarget];

				eventTarget += WindowSettings.GenerateCondition(7188);
			}

			al = (TreeNodeSite)WindowSettings.GenerateCondition(7192);

			if (((int)aj & WindowSettings.GenerateCondition(7196)) != WindowSettings.GenerateCondition(7200))
			{
				al = (TreeNodeSite)documentType[eventTarget];

				eventTarget += WindowSettings.GenerateCondition(7204);
			}

			// cd and cj depend on bits of al, which was just read from the buffer, rather than on
			// aj.
			cd = DateTime.MaxValue;

			if (((int)al & WindowSettings.GenerateCondition(7208)) != 0)
			{
				long
					textStyles = BuilderEditor.GenerateCondition(documentType, eventTarget);

				cd = ToolboxHelper.GenerateCondition(textStyles);

				eventTarget += WindowSettings.GenerateCondition(7212);
			}

			cj = null;

			if (((int)al & WindowSettings.GenerateCondition(7216)) != 0)
			{
				int
					textResolver = DatabaseCollection.GenerateCondition(documentType, eventTarget);

				eventTarget += WindowSettings.GenerateCondition(7220);

				cj = TemplateDesigner.GenerateCondition(textResolver);

				ViewProvider.GenerateCondition(documentType, eventTarget, cj, WindowSettings.GenerateCondition(7224), textResolver);

				eventTarget += textResolver;
			}

			// bo keeps a reference to the buffer itself, not a copy.
			bo = documentType;
		}

		/// <summary>
		/// UpdateToolbar runs before bp is returned, and its result is ignored.
		/// </summary>
		[SpecialName]
		public string get_BuildAction()
		{
			bool

				flag = UpdateToolbar();
			return bp;
		}

		/// <summary>
		/// Throws unless an is set. A value longer than the threshold sets the aj bit, while null
		/// or a shorter value clears it.
		/// </summary>
		[SpecialName]
		public void set_BuildAction(string e)
		{
			if (!an)
			{
				throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
			}

			bp = e;

			if (bp != null)
			{
				if (bp.Length > WindowSettings.GenerateCondition(7228))
				{
					aj = (SymbolEditor)((int)aj | WindowSettings.GenerateCondition(7232));
					return;
				}
			}

			aj = (SymbolEditor)((int)aj & WindowSettings.GenerateCondition(7236));
		}

		/// <summary>
		/// Returns bp directly when the aj bit group does not match. Otherwise, when ai is present,
		/// it temporarily rewrites aj, places its bytes with the jt() output and builds a string
		/// using ai. An absent ai or any exception yields an empty string.
		/// </summary>
		public string jx()
		{
			bool
				flag = UpdateToolbar();

			try
			{
				if (((int)aj & WindowSettings.GenerateCondition(7240)) != WindowSettings.GenerateCondition(7244))
				{
					return bp;
				}

				SymbolEditor fileData = aj;

				try
				{
					if (ai != null)
					{
						aj = (SymbolEditor)((int)aj & WindowSettings.GenerateCondition(7248));

						aj = (SymbolEditor)((int)aj | WindowSettings.GenerateCondition(7252));

						byte[]
							menuitem = jt();

						byte[]
							data = ReferenceTree.GenerateCondition((int)aj);

						BuilderOptions.GenerateCondition(data, menuitem, WindowSettings.GenerateCondition(7256));

						// The overload chosen depends on whether ProcessSite.DetachAddin(ah)
						// equals a fixed value.
						return ProcessSite.DetachAddin(ah) == WindowSettings.GenerateCondition(7260) ? ProcessSite.GenerateCondition(menuitem, ai, WindowSettings.GenerateCondition(7264), WindowSettings.GenerateCondition(7268) != 0) : ProcessSite.GenerateCondition(menuitem, ai);
					}
				}
				finally
				{
					// Restoring aj in finally means the temporary bits never outlive this call,
					// even when serialization throws.
					aj = fileData;
				}
			}
			catch
			{
			}

			return string.Empty;
		}
	}
}
