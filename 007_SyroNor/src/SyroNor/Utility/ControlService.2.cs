using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;

namespace SyroNor.Utility
{

	internal partial class ControlService {

		#region Properties

		/// <summary>
		/// When ar is present, the answer depends on its size; otherwise a fixed result is
		/// returned.
		/// </summary>
		public bool get_ResolveOptions() {
			this.ReduceToolbox();
			if (ar != null) {
				return (int)DiskContext.ExtractActivator(ar) > StreamLoader.ExtractActivator(5676);
			}
			return StreamLoader.ExtractActivator(5680) != 0;
		}

		public PaneSet get_LicenseKind() {
			this.ReduceToolbox(); return at;
		}

		/// <summary>
		/// Like every setter here, this throws unless an is set. A nonzero kind sets its bit in aj
		/// and zero clears it.
		/// </summary>
		public void set_LicenseKind(PaneSet value) {
			if (!an) {
				throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(7407));
			}
			at = value; if (at != 0) {
				aj = (VectorSet)((int)aj | StreamLoader.ExtractActivator(5684));
			} else {
				aj = (VectorSet)((int)aj & StreamLoader.ExtractActivator(5688));
			}
		}

		public bool get_DisableMenu() {
			this.ReduceToolbox(); return ((int)at == StreamLoader.ExtractActivator(5692) ? 1 : 0) == StreamLoader.ExtractActivator(5696);
		}

		public DateTime get_IssueDate() {
			this.ReduceToolbox(); return au;
		}

		/// <summary>
		/// An unset issue date, DateTime.MinValue, yields a fixed value instead of a conversion of
		/// MinValue.
		/// </summary>
		public Int64 get_IssueDateValue() {
			this.ReduceToolbox();
			if (DomainList.ExtractActivator(au, DateTime.MinValue)) {
				return StreamLoader.ExtractActivator(5700);
			}
			return ContextResolver.ExtractActivator(ref au);
		}

		public void set_IssueDateValue(Int64 value) {
			if (!an) {
				throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(7407));
			}
			au = OptionsList.ExtractActivator(value);
		}

		public DateTime get_ExpiryDate() {
			this.ReduceToolbox(); return av;
		}

		public void set_ExpiryDate(DateTime value) {
			if (!an) {
				throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(7407));
			}
			// Setting the MaxValue date, which means no expiry, flips the bit, so the expiry check
			// is gated by whether a real date was given.
			av = value; if (ContextSettings.ExtractActivator(av, DateTime.MaxValue)) {
				aj = (VectorSet)((int)aj | StreamLoader.ExtractActivator(5704));
			} else {
				aj = (VectorSet)((int)aj & StreamLoader.ExtractActivator(5708));
			}
		}

		public TimeSpan get_Period() {
			this.ReduceToolbox(); return aw;
		}

		public void set_Period(TimeSpan value) {
			if (!an) {
				throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(7407));
			}
			// The period bit depends on the value Aspect derives from aw, not on aw itself.
			aw = value; if (Aspect.ExtractActivator(ref aw) == StreamLoader.ExtractActivator(5712)) {
				aj = (VectorSet)((int)aj & StreamLoader.ExtractActivator(5716));
			} else {
				aj = (VectorSet)((int)aj | StreamLoader.ExtractActivator(5720));
			}
		}

		public bool get_ListDomain() {
			this.ReduceToolbox(); return (((int)aj & StreamLoader.ExtractActivator(5724)) == StreamLoader.ExtractActivator(5728) ? 1 : 0) == StreamLoader.ExtractActivator(5732);
		}

		/// <summary>
		/// Gives the date kept by ResolveDrive only while its bit in aj is set; otherwise it is
		/// DateTime.MinValue.
		/// </summary>
		public DateTime get_EffectiveDate() {
			this.ReduceToolbox();
			if (((int)aj & StreamLoader.ExtractActivator(5736)) != StreamLoader.ExtractActivator(5740)) {
				return this.get_ResolveDrive().get_OrderStore();
			}
			return DateTime.MinValue;
		}

		public bool get_AddLine() {
			this.ReduceToolbox(); return (((int)aj & StreamLoader.ExtractActivator(5744)) == StreamLoader.ExtractActivator(5748) ? 1 : 0) == StreamLoader.ExtractActivator(5752);
		}

		public string get_ResolveAssembly() {
			this.ReduceToolbox(); return ax;
		}

		/// <summary>
		/// Text longer than the first limit is refused with an exception. The bit in aj is set only
		/// when the stored text passes the second length test; null clears it.
		/// </summary>
		public void set_ResolveAssembly(string value) {
			if (!an) {
				throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(7407));
			}
			if (value != null) {
				if (ConfigOptions.ExtractActivator(value) > StreamLoader.ExtractActivator(5756)) {
					throw ActivityScope.ExtractActivator(PluginInfo.ExtractActivator(8120));
				}
			}
			ax = value;
			if (ax != null) {
				if (ConfigOptions.ExtractActivator(ax) > StreamLoader.ExtractActivator(5760)) {
					aj = (VectorSet)((int)aj | StreamLoader.ExtractActivator(5764));
					return;
				}
			}
			aj = (VectorSet)((int)aj & StreamLoader.ExtractActivator(5768));
		}

		public bool get_SearchAssistant() {
			this.ReduceToolbox(); return (((int)aj & StreamLoader.ExtractActivator(5772)) == StreamLoader.ExtractActivator(5776) ? 1 : 0) == StreamLoader.ExtractActivator(5780);
		}

		public byte[] get_OrderAssembly() {
			this.ReduceToolbox(); return ay;
		}

		/// <summary>
		/// Null or zero-length input stores the shared empty array and clears the key bit, so
		/// CloneResource reads false and InsertVector returns the empty string.
		/// </summary>
		public void set_OrderAssembly(byte[] value) {
			if (!an) {
				throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(7407));
			}
			if (value == null || (int)DiskContext.ExtractActivator(value) == 0) {
				ay = NodeStream.idDisposed;
				aj = (VectorSet)((int)aj & StreamLoader.ExtractActivator(5784));
			} else {
				ay = value;
				aj = (VectorSet)((int)aj | StreamLoader.ExtractActivator(5788));
			}
		}

		public string get_InsertVector() {
			this.ReduceToolbox(); if (get_CloneResource()) {
				return SymbolInfo.ExtractActivator(ay);
			} else {
				return string.Empty;
			}
		}

		public void set_InsertVector(string value) {
			if (!an) {
				throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(7407));
			}
			// Null or empty text leaves the current key untouched; it does not clear it.
			if (value == null || ConfigOptions.ExtractActivator(value) == 0) {
				return;
			}
			byte[] b = ProjectSerializer.ExtractActivator(value);
			set_OrderAssembly(b);
		}

		public bool get_CloneResource() {
			this.ReduceToolbox(); return (((int)aj & StreamLoader.ExtractActivator(5792)) == StreamLoader.ExtractActivator(5796) ? 1 : 0) == StreamLoader.ExtractActivator(5800);
		}

		#endregion Properties


		#region Events

		/// <summary>
		/// Synchronized so that concurrent subscribe and unsubscribe calls cannot lose a handler
		/// while the delegate is recombined.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void add_ResolveDrive(RegistryList value) {
			az = (RegistryList)Delegate.Combine(az, value);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void remove_ResolveDrive(RegistryList value) {
			az = (RegistryList)Delegate.Remove(az, value);
		}

		#endregion Events


		#region Methods

		/// <summary>
		/// Writes the document from kh to the configured output path, or to the path in
		/// InsertVector when none is configured. An exception is logged and reported as a false
		/// result instead of being rethrown.
		/// </summary>
		public virtual bool TestProcess() {
			try {
				string doc = kh();
				string outputPath = CleanTemplate(PluginInfo.ExtractActivator(8215), PluginInfo.ExtractActivator(3590));
				if (!ActivatorTable.ma(outputPath)) {
					ResolveAssembly(outputPath, doc);
				} else {
					ResolveAssembly(get_InsertVector(), doc);
				}
			} catch (Exception error) {
				MenuItemQueue.ExtractActivator(be, (Window)StreamLoader.ExtractActivator(5804), error);
				return StreamLoader.ExtractActivator(5808) != 0;
			}
			return StreamLoader.ExtractActivator(5812) != 0;
		}

		/// <summary>
		/// Writes xmlConfig to each target listed in dataSourceDefinition in turn and stops at the
		/// first one that succeeds. A ResolveDrive handler can take a target first: when it sets
		/// both cv and idDisposed, writing is finished. If every target fails, the method throws,
		/// while an empty definition returns with nothing written.
		/// </summary>
		internal void ResolveAssembly(string dataSourceDefinition, string xmlConfig) {
			if (ActivatorTable.ma(dataSourceDefinition)) {
				return;
			}
			byte[] b = ProjectSerializer.ExtractActivator(xmlConfig);
			string c = dataSourceDefinition;
			char[] separators = ConfigManager.ExtractActivator(StreamLoader.ExtractActivator(5816));
			// The separator array is built and then one entry is overwritten, so the split uses
			// both characters.
			separators[StreamLoader.ExtractActivator(5820)] = (char)StreamLoader.ExtractActivator(5824);
			string[] d = ContextLayout.ExtractActivator(c, separators);
			foreach (string logPath in d) {
				if (az != null) {
					byte[] dataSourcePath = ProjectSerializer.ExtractActivator(logPath);
					AddinService args = new AddinService(dataSourcePath, b);
					az(this, args);
					// The handler is given every target, but a result counts as handled only when
					// both flags are set; otherwise the built-in write still runs for that target.
					if (args.cv && args.idDisposed) {
						return;
					}
				}
				if (FileTree.ExtractActivator(logPath, xmlConfig)) {
					return;
				}
			}
			throw NetworkEditor.ExtractActivator(PluginInfo.ExtractActivator(8250));
		}

		public bool get_AttachView() {
			return ba;
		}

		public void set_AttachView(bool value) {
			ba = value;
		}

		public bool get_RegisterGroup() {
			return bb;
		}

		public void set_RegisterGroup(bool value) {
			bb = value;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void add_ResolveDrive(TemplateContext value) {
			bd = (TemplateContext)Delegate.Combine(bd, value);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void remove_ResolveDrive(TemplateContext value) {
			bd = (TemplateContext)Delegate.Remove(bd, value);
		}

		/// <summary>
		/// A TemplateContext handler may supply the bytes itself by setting dk; otherwise they are
		/// built from the machine name, plus bc when RegisterGroup is set. If the machine name
		/// cannot be read, the empty name is used rather than failing. AttachView applies one more
		/// transform to the result.
		/// </summary>
		public virtual byte[] OrderStore() {
			ControlTable args;
			if (bd != null) {
				args = new ControlTable();
				bd(this, args);
				if (args.dk) {
					return args.idDisposed;
				}
			}
			string machineName = string.Empty;
			try {
				machineName = EmulatorLayout.ExtractActivator();
			}
			catch {
			}
			byte[] b = PartitionInfo.ExtractActivator(StubFactory.ExtractActivator(), ActivatorTree.ExtractActivator(machineName, bb ? NodeOptions.ExtractActivator(ref bc) : String.Empty));
			if (ba) {
				b = StreamList.ExtractActivator(b, (uint)StreamLoader.ExtractActivator(5836));
			}
			return b;
		}

		[MethodImpl(MethodImplOptions.PreserveSig)]
        public string kh()
        {
            string result = String.Empty;

            // When OrderStore yields empty data, the result is the empty string rather than a
            // conversion of no bytes.
            byte[] b = OrderStore();
            if(ActivatorTable.ExtractActivator(b))
            {
                return result;
            }

            result = SymbolInfo.ExtractActivator(b);
            return result;
        }
        
		internal virtual bool DisconnectToolbar() {
			return StreamLoader.ExtractActivator(5840) != 0;
		}

		internal virtual bool DeployProject() {
			return StreamLoader.ExtractActivator(5844) != 0;
		}

		/// <summary>
		/// Runs every startup check in a fixed order and returns the accumulated failure flags in
		/// bm. Each check is gated by a bit in aj, so a check runs only when its matching property
		/// was set; a failing check ORs one more flag into bm rather than stopping the chain. If
		/// ReduceToolbox returns false, only that failure is reported and no other check runs.
		/// </summary>
		internal Window kc() {
			try {
				// bm is reset here on every call, so flags never carry over from a previous run of
				// the checks.
				bm = (Window)StreamLoader.ExtractActivator(5848);
				if (!this.ReduceToolbox()) {
					bm = (Window)((int)bm | StreamLoader.ExtractActivator(5852));
					return bm;
				}
				if (((int)al & StreamLoader.ExtractActivator(5856)) != 0) {
					if (WindowOptions.ExtractActivator(DomainAttribute.ExtractActivator(), EditorStack.ExtractActivator(ref au, StreamLoader.kb(5860)))) {
						throw NetworkEditor.ExtractActivator(PluginInfo.ExtractActivator(8333));
					}
				}
				if (((int)aj & StreamLoader.ExtractActivator(5868)) != StreamLoader.ExtractActivator(5872)) {
					// The worker on ResolveOptions starts here only on this path. The else branch
					// first runs DeployQueue and may then start it, and the ld worker is tried
					// only when no ResolveOptions thread exists (cs is still null), so at most one
					// of the two workers is started by this method.
					if (!co && DeployProject() && get_ToggleTemplate() && !RebuildControl()) {
						cr = new ManualResetEvent(StreamLoader.ExtractActivator(5876) != 0); cs = new Thread(ResolveOptions); AssemblyQueue.ExtractActivator(cs);
					} else {
						this.DeployQueue();
						if (((int)bm & StreamLoader.ExtractActivator(5880)) == 0) {
							if (DeployProject() && get_ToggleTemplate() && !RebuildControl()) {
								cr = new ManualResetEvent(StreamLoader.ExtractActivator(5884) != 0); cs = new Thread(ResolveOptions); AssemblyQueue.ExtractActivator(cs);
							}
						}
						if (cs == null) {
							if (DisconnectToolbar() && get_JoinAction() && cj > StreamLoader.ExtractActivator(5888)) {
								// cm is chosen from bm, so it reflects the flags already set by
								// DeployQueue before this point.
								ck = new ManualResetEvent(StreamLoader.ExtractActivator(5892) != 0); cl = new Thread(ld); cm = (ReferenceService)(((int)bm & StreamLoader.ExtractActivator(5896)) == 0 ? StreamLoader.ExtractActivator(5904) : StreamLoader.ExtractActivator(5900)); AssemblyQueue.ExtractActivator(cl);
							}
						}
					}
				}
				if (JoinEmulator()) {
					bm = (Window)((int)bm | StreamLoader.ExtractActivator(5908));
				}
				if (((int)aj & StreamLoader.ExtractActivator(5912)) != StreamLoader.ExtractActivator(5916)) {
					PrintPlugin();
				}
				if (((int)aj & StreamLoader.ExtractActivator(5920)) != StreamLoader.ExtractActivator(5924)) {
					if (!TestProcess()) {
						bm = (Window)((int)bm | StreamLoader.ExtractActivator(5928));
					}
				}
				if (((int)aj & StreamLoader.ExtractActivator(5932)) != StreamLoader.ExtractActivator(5936)) {
					if (WindowOptions.ExtractActivator(DomainAttribute.ExtractActivator(), av)) {
						bm = (Window)((int)bm | StreamLoader.ExtractActivator(5940));
					}
				}
				if (((int)aj & StreamLoader.ExtractActivator(5944)) != StreamLoader.ExtractActivator(5948)) {
					// The two tests compare the same ContextInvoker value against different aj
					// bits, so both flags can be set in one pass.
					if ((int)ContextInvoker.ExtractActivator() == StreamLoader.ExtractActivator(5952) && ((int)aj & StreamLoader.ExtractActivator(5956)) == StreamLoader.ExtractActivator(5960)) {
						bm = (Window)((int)bm | StreamLoader.ExtractActivator(5964));
					}
					if ((int)ContextInvoker.ExtractActivator() == 0 && ((int)aj & StreamLoader.ExtractActivator(5968)) == StreamLoader.ExtractActivator(5972)) {
						bm = (Window)((int)bm | StreamLoader.ExtractActivator(5976));
					}
				}
				try {
					if (((int)aj & StreamLoader.ExtractActivator(5980)) != StreamLoader.ExtractActivator(5984)) {
						this.get_ResolveDrive().FindIcon();
					}
				} catch (Exception ds) {
					MenuItemQueue.ExtractActivator(be, (Window)StreamLoader.ExtractActivator(5988), ds);

					bm = (Window)((int)bm | StreamLoader.ExtractActivator(5992));
				}
				if (((int)aj & StreamLoader.ExtractActivator(5996)) != StreamLoader.ExtractActivator(6000)) {
					if (this.get_ResolveDrive().get_TestProcess()) {
						bm = (Window)((int)bm | StreamLoader.ExtractActivator(6004));
					}
				}

				if (((int)aj & StreamLoader.ExtractActivator(6008)) != StreamLoader.ExtractActivator(6012)) {
					if (this.get_ResolveDrive().get_DisconnectToolbar() > wrapperCollection) {
						bm = (Window)((int)bm | StreamLoader.ExtractActivator(6016));
					}
				}
				if (((int)aj & StreamLoader.ExtractActivator(6020)) != StreamLoader.ExtractActivator(6024)) {
					if (this.get_ResolveDrive().get_TestProcess() > namesHandle) {
						bm = (Window)((int)bm | StreamLoader.ExtractActivator(6028));
					}
				}
				if (((int)aj & StreamLoader.ExtractActivator(6032)) != StreamLoader.ExtractActivator(6036)) {
					if (this.get_ResolveDrive().get_OrderStore() > timerPosition) {
						bm = (Window)((int)bm | StreamLoader.ExtractActivator(6040));
					}
				}
				// On a false result or an exception, InsertVector is called before the flag is
				// set, so both failure routes leave the same state behind.
				if (((int)aj & StreamLoader.ExtractActivator(6044)) != StreamLoader.ExtractActivator(6048)) {
					try {
						bl = new VectorToken(ap, ap, ActivatorTree.ExtractActivator(PluginInfo.ExtractActivator(7492), ag));
						if (!AspectTree.ExtractActivator(bl, StreamLoader.ExtractActivator(6052), StreamLoader.ExtractActivator(6056) != 0)) {
							InsertVector(StreamLoader.ExtractActivator(6060) != 0); bm = (Window)((int)bm | StreamLoader.ExtractActivator(6064));
						}
					} catch (Exception l) {
						InsertVector(StreamLoader.ExtractActivator(6068) != 0);
						MenuItemQueue.ExtractActivator(be, (Window)StreamLoader.ExtractActivator(6072), l);
						bm = (Window)((int)bm | StreamLoader.ExtractActivator(6076));
					}
				}
				if (((int)aj & StreamLoader.ExtractActivator(6080)) != StreamLoader.ExtractActivator(6084)) {
					try {
						// The first timer argument is aq scaled by two factors, so aq is not in
						// the timer's own unit. If the timer cannot be created, ki runs before
						// logging.
						bi = new MemoryStack((uint)(aq * StreamLoader.ExtractActivator(6088) * StreamLoader.ExtractActivator(6092)), (uint)StreamLoader.ExtractActivator(6096), new EventHandler(ResolveDrive));
					} catch (Exception pi) {
						ki();
						MenuItemQueue.ExtractActivator(be, (Window)StreamLoader.ExtractActivator(6100), pi);
						bm = (Window)((int)bm | StreamLoader.ExtractActivator(6104));
					}
				}
				if (((int)aj & StreamLoader.ExtractActivator(6108)) != StreamLoader.ExtractActivator(6112)) {
					try {
						// remaining counts how many uses are left out of previousCancel. At zero
						// or below the check fails and no timer is created; otherwise the timer's
						// due time and period both come from bg, scaled the same way.
						int remaining = previousCancel - this.get_ResolveDrive().get_DeployProject();
						if (remaining <= StreamLoader.ExtractActivator(6116)) {
							bm = (Window)((int)bm | StreamLoader.ExtractActivator(6120));
						} else {
							int dueTime = bg;
							int period = bg;
							bk = new MemoryStack((uint)(dueTime * StreamLoader.ExtractActivator(6124) * StreamLoader.ExtractActivator(6128)), (uint)(period * StreamLoader.ExtractActivator(6132) * StreamLoader.ExtractActivator(6136)), new EventHandler(this.OrderAssembly));
						}
					} catch (Exception kv) {
						DisconnectXmlFile();
						MenuItemQueue.ExtractActivator(be, (Window)StreamLoader.ExtractActivator(6140), kv);
						bm = (Window)((int)bm | StreamLoader.ExtractActivator(6144));
					}
				}
				if (((int)aj & StreamLoader.ExtractActivator(6148)) != StreamLoader.ExtractActivator(6152)) {
					if (!FindIcon()) {
						bm = (Window)((int)bm | StreamLoader.ExtractActivator(6156));
					}
				}
				if (((int)aj & StreamLoader.ExtractActivator(6160)) != StreamLoader.ExtractActivator(6164)) {
					if (!CleanResource()) {
						bm = (Window)((int)bm | StreamLoader.ExtractActivator(6168));
					}
				}
				if (((int)aj & StreamLoader.ExtractActivator(6172)) != StreamLoader.ExtractActivator(6176)) {
					if (!InsertQueue()) {
						bm = (Window)((int)bm | StreamLoader.ExtractActivator(6180));
					}
				}
				if (((int)aj & StreamLoader.ExtractActivator(6184)) != StreamLoader.ExtractActivator(6188)) {
					try {
						if (ToolbarFactory.ln())
                        {
							bm = (Window)((int)bm | StreamLoader.ExtractActivator(6192));
						}
					} catch (Exception bottlenecks) {
						MenuItemQueue.ExtractActivator(be, (Window)StreamLoader.ExtractActivator(6196), bottlenecks);
						bm = (Window)((int)bm | StreamLoader.ExtractActivator(6200));
					}
				}
				if (((int)aj & StreamLoader.ExtractActivator(6204)) != StreamLoader.ExtractActivator(6208)) {
					if (!CleanStream()) {
						bm = (Window)((int)bm | StreamLoader.ExtractActivator(6212));
					}
				}
				if (((int)aj & StreamLoader.ExtractActivator(6216)) != StreamLoader.ExtractActivator(6220)) {
					// og is derived from the issue date au. The check fails when og is later than
					// the value taken from DomainAttribute, so a clock set before that bound is
					// reported.
					DateTime sq = OptionsDesigner.ExtractActivator(ref au, StreamLoader.kb(6224));
					long og = ContextResolver.ExtractActivator(ref sq);
					sq = DomainAttribute.ExtractActivator();
					if (og > ContextResolver.ExtractActivator(ref sq)) {
						bm = (Window)((int)bm | StreamLoader.ExtractActivator(6232));
					}
				}
				if (((int)aj & StreamLoader.ExtractActivator(6236)) != StreamLoader.ExtractActivator(6240)) {
					if (!FormatView()) {
						bm = (Window)((int)bm | StreamLoader.ExtractActivator(6244));
					}
				}
				// This check and the one near the top are gated by al, not aj, so license
				// properties never turn them on.
				if (((int)al & StreamLoader.ExtractActivator(6248)) != 0) {
					if (DisableGroup()) {
						bm = (Window)((int)bm | StreamLoader.ExtractActivator(6252));
					}
				}
				// Called after all checks have run, including when some have failed, but skipped
				// if an exception escapes to the outer handler.
				this.get_ResolveDrive().DeployProject();
			} catch (Exception os) {
				MenuItemQueue.ExtractActivator(be, (Window)StreamLoader.ExtractActivator(6256), os);
				bm = (Window)StreamLoader.ExtractActivator(6260);
			}
			return bm;
		}

		/// <summary>
		/// The empty loops have no effect on the result, which comes only from NavigateAspect. Any
		/// exception turns into a fixed return value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool DisableGroup() {
			try {
				for (int i = StreamLoader.ExtractActivator(6264); i < StreamLoader.ExtractActivator(6272); i += StreamLoader.ExtractActivator(6268)) {
				}
				for (int i = StreamLoader.ExtractActivator(6276); i < StreamLoader.ExtractActivator(6284); i += StreamLoader.ExtractActivator(6280)) {
				}
				for (int i = StreamLoader.ExtractActivator(6288); i < StreamLoader.ExtractActivator(6296); i += StreamLoader.ExtractActivator(6292)) {
				}
				for (int i = StreamLoader.ExtractActivator(6300); i < StreamLoader.ExtractActivator(6308); i += StreamLoader.ExtractActivator(6304)) {
				}
				for (int i = StreamLoader.ExtractActivator(6312); i < StreamLoader.ExtractActivator(6320); i += StreamLoader.ExtractActivator(6316)) {
				}
				for (int i = StreamLoader.ExtractActivator(6324); i < StreamLoader.ExtractActivator(6332); i += StreamLoader.ExtractActivator(6328)) {
				}
				return NavigateAspect();
			} catch {
				return StreamLoader.ExtractActivator(6336) != 0;
			}
		}

		private bool NavigateAspect() {
			try {
				return ((BookmarkStream.ExtractActivator(StreamLoader.ExtractActivator(6340)) & StreamLoader.ExtractActivator(6344)) == StreamLoader.ExtractActivator(6348) ? 1 : 0) == StreamLoader.ExtractActivator(6352);
			} catch (Exception nk) {
				MenuItemQueue.ExtractActivator(be, (Window)StreamLoader.ExtractActivator(6356), nk);
				return StreamLoader.ExtractActivator(6360) != 0;
			}
		}

		/// <summary>
		/// The same pattern as DisableGroup: the result is ConnectEditor's, or a fixed value on an
		/// exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CleanStream() {
			try {
				for (int i = StreamLoader.ExtractActivator(6364); i < StreamLoader.ExtractActivator(6372); i += StreamLoader.ExtractActivator(6368)) {
				}
				for (int i = StreamLoader.ExtractActivator(6376); i < StreamLoader.ExtractActivator(6384); i += StreamLoader.ExtractActivator(6380)) {
				}
				for (int i = StreamLoader.ExtractActivator(6388); i < StreamLoader.ExtractActivator(6396); i += StreamLoader.ExtractActivator(6392)) {
				}
				for (int i = StreamLoader.ExtractActivator(6400); i < StreamLoader.ExtractActivator(6408); i += StreamLoader.ExtractActivator(6404)) {
				}
				for (int i = StreamLoader.ExtractActivator(6412); i < StreamLoader.ExtractActivator(6420); i += StreamLoader.ExtractActivator(6416)) {
				}
				for (int i = StreamLoader.ExtractActivator(6424); i < StreamLoader.ExtractActivator(6432); i += StreamLoader.ExtractActivator(6428)) {
				}
				return ConnectEditor();
			} catch {
				return StreamLoader.ExtractActivator(6436) != 0;
			}
		}

		/// <summary>
		/// Reads a string value through three chained property lookups by reflection, then tests it
		/// against each pattern in activeSyncObject. The first pattern that matches returns at
		/// once. A failure at any lookup is logged and gives a fixed result.
		/// </summary>
		private bool ConnectEditor() {
			try {
				Assembly assembly = NodeDictionary.ExtractActivator(PluginInfo.ExtractActivator(8527));
				Type element = DeviceSite.ExtractActivator(assembly, PluginInfo.ExtractActivator(8548));
				PropertyInfo aspect = ToolboxSettings.ExtractActivator(element, PluginInfo.ExtractActivator(8593), (BindingFlags)StreamLoader.ExtractActivator(6440));
				object entry = AddinHelper.ExtractActivator(aspect, null, TreeNodeHelper.idDisposed);
				aspect = ToolboxSettings.ExtractActivator(ConditionManager.ExtractActivator(entry), PluginInfo.ExtractActivator(8608), (BindingFlags)StreamLoader.ExtractActivator(6444));
				object t = AddinHelper.ExtractActivator(aspect, entry, TreeNodeHelper.idDisposed);
				aspect = ToolboxSettings.ExtractActivator(ConditionManager.ExtractActivator(t), PluginInfo.ExtractActivator(8623), (BindingFlags)StreamLoader.ExtractActivator(6448));
				object current = AddinHelper.ExtractActivator(aspect, t, TreeNodeHelper.idDisposed);
				string project = StoreTable.ExtractActivator(current);
				string patternList = activeSyncObject;
				char[] separators = ConfigManager.ExtractActivator(StreamLoader.ExtractActivator(6452));
				separators[StreamLoader.ExtractActivator(6456)] = (char)StreamLoader.ExtractActivator(6460);
				string[] patterns = ContextLayout.ExtractActivator(patternList, separators);
				foreach (string item in patterns) {
					// Each pattern is joined with a fixed suffix and passed through
					// ActivatorTable.lz before being compiled, so entries are not used as raw
					// regular expressions.
					string expression = ActivatorTable.lz(ActivatorTree.ExtractActivator(item, PluginInfo.ExtractActivator(8630)));
					Regex matcher = ConditionEventArgs.ExtractActivator(expression);
					if (ClientHelper.ExtractActivator(matcher, project)) {
						return StreamLoader.ExtractActivator(6468) != 0;
					}
				}
			} catch (Exception error) {
				MenuItemQueue.ExtractActivator(be, (Window)StreamLoader.ExtractActivator(6476), error);
				return StreamLoader.ExtractActivator(6480) != 0;
			}
			return StreamLoader.ExtractActivator(6484) != 0;
		}

		#endregion Methods
	}

}
