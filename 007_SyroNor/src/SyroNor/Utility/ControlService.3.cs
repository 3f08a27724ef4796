/*
 * Checks assembly names against a list and against a reference name, finds the first stack frame
 * whose assembly the string check rejects, and sends name/value requests to an address built from
 * syncObjectHandle. ResolveDrive(string, string[], string[]) is the shared request path.
 * DeployQueue, RemoveAddin, PrintPlugin, DisableAddin, the key-based ResolveDrive and
 * ResolveAssembly all build parallel names and values arrays and pass them to it with an action
 * string. Status flags build up in bm through |=, &= and plain assignment. The bh, bj and bs
 * delegates are raised from ResolveDrive(object, EventArgs), OrderAssembly and
 * ExtractActivator(HttpWebRequest). FindIcon relies on FindCallingAssembly having set bx before it
 * compares that assembly with bw.
 */
using System;
using System.Net;
using System.Web;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Security.Permissions;
using System.Security;
using System.Security.Principal;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime;
using System.Runtime.CompilerServices;
using SyroNor.Core.Logging;
using System.Windows.Forms;
using System.Xml;
namespace SyroNor.Utility
{
    internal partial class ControlService
    {
        /// <summary>
        /// Passes assemblyName through ActionStream and fills an array with PluginInfo strings. It
        /// then scans the array in order and returns at the first entry that PaneConverter reports
        /// as matching. If no entry matches, the loop ends and the final constant decides the
        /// result.
        /// </summary>
        private bool ResolveDrive(string assemblyName) {
            assemblyName = ActionStream.ExtractActivator(assemblyName);
            // The array size and every slot index are StreamLoader constants, so they must stay in
            // step when an entry is added or removed, or an assignment lands outside the array.
            string[] excludedNames = StoreList.ExtractActivator(StreamLoader.ExtractActivator(6488));
			excludedNames[StreamLoader.ExtractActivator(6492)] = PluginInfo.ExtractActivator(8633);
			excludedNames[StreamLoader.ExtractActivator(6496)] = PluginInfo.ExtractActivator(8666);
			excludedNames[StreamLoader.ExtractActivator(6500)] = PluginInfo.ExtractActivator(8699);
			excludedNames[StreamLoader.ExtractActivator(6504)] = PluginInfo.ExtractActivator(8732);
			excludedNames[StreamLoader.ExtractActivator(6508)] = PluginInfo.ExtractActivator(8765);
			excludedNames[StreamLoader.ExtractActivator(6512)] = PluginInfo.ExtractActivator(8798);
			excludedNames[StreamLoader.ExtractActivator(6516)] = PluginInfo.ExtractActivator(8831);
			excludedNames[StreamLoader.ExtractActivator(6520)] = PluginInfo.ExtractActivator(8864);
			excludedNames[StreamLoader.ExtractActivator(6524)] = PluginInfo.ExtractActivator(8897);
			excludedNames[StreamLoader.ExtractActivator(6528)] = PluginInfo.ExtractActivator(8930);
            // The loop start and step are StreamLoader constants, and BitmapSettings supplies the
            // bound from the array itself.
            int index = StreamLoader.ExtractActivator(6532);
            while (index < (int)BitmapSettings.ExtractActivator(excludedNames)) {
                string excludedName = excludedNames[index];
                // The first match ends the scan, so entry order only decides which entry is hit,
                // not the returned value.
                if (PaneConverter.ExtractActivator(assemblyName, excludedName)) {
                    return StreamLoader.ExtractActivator(6536) != 0;
                }
                index += StreamLoader.ExtractActivator(6540);
            }
            // Reached only when the loop finishes without any entry matching.
            return StreamLoader.ExtractActivator(6544) != 0;
        }
        /// <summary>
        /// Walks a StackTrace frame by frame and stores in bx the assembly of the first frame for
        /// which ResolveDrive(string) returns false. The walk runs only while bx is null, so a
        /// found assembly is kept for later calls. Frames without a method or a declaring type are
        /// skipped, and any exception leaves bx as it was.
        /// </summary>
        private void FindCallingAssembly() {
            try {
                if (bx == null) {
                    // The bool passed to AddinAttribute comes from comparing a StreamLoader
                    // constant with zero.
                    StackTrace trace = AddinAttribute.ExtractActivator(StreamLoader.ExtractActivator(6548) != 0);
                    int index = StreamLoader.ExtractActivator(6552);
                    while (index < ProjectResolver.ExtractActivator(trace)) {
                        StackFrame frame = QueueDictionary.ExtractActivator(trace, index);
                        MethodBase method = MethodSettings.ExtractActivator(frame);
                        if (method != null) {
                            Type declaringType = MemoryFactory.ExtractActivator(method);
                            if (declaringType != null) {
                                System.Reflection.Assembly assembly = BuilderOptions.ExtractActivator(declaringType);
                                // The assembly's name reaches the string overload of ResolveDrive
                                // through ClientToken and then StreamTree.
                                if (!ResolveDrive(StreamTree.ExtractActivator(ClientToken.ExtractActivator(assembly)))) {
                                    bx = assembly;
                                    return;
                                }
                            }
                        }
                        index += StreamLoader.ExtractActivator(6556);
                    }
                }
            } catch {
            }
        }

        /// <summary>
        /// Locates the calling assembly and checks its AssemblyName with
        /// ResolveDrive(AssemblyName). If no caller is found, the exception thrown here is caught
        /// below. The result then becomes the fall-through value, and the exception goes to
        /// MenuItemQueue with be and a Window value.
        /// </summary>
        internal virtual bool FindIcon()
        {
            try
            {
                FindCallingAssembly();
                if (bx == null) {
                    // bx is still null when every frame was rejected or the walk threw; throwing
                    // sends that case into the catch.
                    throw NetworkEditor.ExtractActivator(PluginInfo.ExtractActivator(8963));
                }
                System.Reflection.AssemblyName callerName = ClientToken.ExtractActivator(bx);
                bool isValid = ResolveDrive(callerName);
                return isValid;
            }
            catch (System.Exception ex) {
                MenuItemQueue.ExtractActivator(be, (object)(Window)StreamLoader.ExtractActivator(6560), ex);
            }
            // Reached only after an exception, whether it was thrown above or by the comparison.
            return StreamLoader.ExtractActivator(6564) != 0;
        }

        /// <summary>
        /// Compares assemblyName with bw through a series of checks, each enabled by its own bit in
        /// bv. The first enabled check that fires returns at once. When none fires, the last
        /// constant decides the result. If bv is zero, no check runs at all.
        /// </summary>
        internal bool ResolveDrive(System.Reflection.AssemblyName assemblyName) {
            if (((int)bv & StreamLoader.ExtractActivator(6568)) != 0) {
                // Compares the PaneEventArgs value of both names through VectorFactory, and
                // returns when VectorFactory reports true.
                if (VectorFactory.ExtractActivator(PaneEventArgs.ExtractActivator(assemblyName), PaneEventArgs.ExtractActivator(bw))) {
                    return StreamLoader.ExtractActivator(6572) != 0;
                }
            }
            if (((int)bv & StreamLoader.ExtractActivator(6576)) != 0) {
                // This check and the next three each read one part of the value PageCollection
                // gives for both names, and return when those parts differ.
                if (StubToken.ExtractActivator(PageCollection.ExtractActivator(assemblyName)) != StubToken.ExtractActivator(PageCollection.ExtractActivator(bw))) {
                    return StreamLoader.ExtractActivator(6580) != 0;
                }
            }
            if (((int)bv & StreamLoader.ExtractActivator(6584)) != 0) {
                if (MenuStack.ExtractActivator(PageCollection.ExtractActivator(assemblyName)) != MenuStack.ExtractActivator(PageCollection.ExtractActivator(bw))) {
                    return StreamLoader.ExtractActivator(6588) != 0;
                }
            }
            if (((int)bv & StreamLoader.ExtractActivator(6592)) != 0) {
                if (BookmarkConverter.ExtractActivator(PageCollection.ExtractActivator(assemblyName)) != BookmarkConverter.ExtractActivator(PageCollection.ExtractActivator(bw))) {
                    return StreamLoader.ExtractActivator(6596) != 0;
                }
            }
            if (((int)bv & StreamLoader.ExtractActivator(6600)) != 0) {
                if (DriveEditor.ExtractActivator(PageCollection.ExtractActivator(assemblyName)) != DriveEditor.ExtractActivator(PageCollection.ExtractActivator(bw))) {
                    return StreamLoader.ExtractActivator(6604) != 0;
                }
            }
            if (((int)bv & StreamLoader.ExtractActivator(6608)) != 0) {
                // Compares the ResourceList values of both names through ActivatorTable, with
                // three StreamLoader constants as further arguments, and returns when
                // ActivatorTable reports no match.
                if (!ActivatorTable.ExtractActivator(ResourceList.ExtractActivator(assemblyName), StreamLoader.ExtractActivator(6612), ResourceList.ExtractActivator(bw), StreamLoader.ExtractActivator(6616), StreamLoader.ExtractActivator(6620))) {
                    return StreamLoader.ExtractActivator(6624) != 0;
                }
            }
            return StreamLoader.ExtractActivator(6628) != 0;
        }
        /// <summary>
        /// Tests whether EmulatorOptions returns the very same reference as
        /// AspectDictionary.idDisposed for a PluginInfo string, then compares that 1-or-0 result
        /// with a StreamLoader constant.
        /// </summary>
        private static bool ResolveRegistry() {
            return ((object)EmulatorOptions.ExtractActivator(PluginInfo.ExtractActivator(9408)) == (object)AspectDictionary.idDisposed ? 1 : 0) == StreamLoader.ExtractActivator(6640);
        }
        /// <summary>
        /// Has the shape of an event handler. It releases bi, sets a flag in bm, and then raises bh
        /// with this as sender. The flag is set before the event, so handlers already see it.
        /// </summary>
        internal void ResolveDrive(object sender, System.EventArgs args) {
            ReleaseInitializedStack();
            bm |= (Window)StreamLoader.ExtractActivator(6696);
            if (bh != null) {
                VectorEventArgs.ExtractActivator(bh, this, System.EventArgs.Empty);
            }
        }
        /// <summary>
        /// Adds bg to DeployProject on the DeploymentSite. When the value read back is at least
        /// previousCancel, it releases bk, sets a flag in bm and raises bj. Because the test is
        /// &gt;=, later calls fire again for as long as the value stays at or above previousCancel.
        /// </summary>
        internal void OrderAssembly(object sender, System.EventArgs args) {
            DeploymentSite site = this.get_ResolveDrive();
            // get_ResolveDrive creates the site on first use, so the first call here also builds
            // it.
            site.set_DeployProject(site.get_DeployProject() + bg);
            if (this.get_ResolveDrive().get_DeployProject() >= previousCancel) {
                DisconnectXmlFile();
                bm |= (Window)StreamLoader.ExtractActivator(6700);
                if (bj != null) {
                    VectorEventArgs.ExtractActivator(bj, this, System.EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Adder for bh. MethodImplOptions.Synchronized locks the instance, so concurrent adds and
        /// removes cannot overwrite each other. The value RegistryHelper gives, cast by
        /// AssistantQueue, replaces bh.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized), SpecialName]
        public void add_ResolveDrive(EventHandler handler) {
            bh = AssistantQueue.ExtractActivator(RegistryHelper.ExtractActivator(bh, handler));
        }

        /// <summary>
        /// Mirror of the adder, with FunctionTable in place of RegistryHelper and the same instance
        /// lock.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized), SpecialName]
        public void remove_ResolveDrive(EventHandler handler) {
            bh = AssistantQueue.ExtractActivator(FunctionTable.ExtractActivator(bh, handler));
        }

        /// <summary>
        /// Calls DetachIcon on bi and then replaces bi with DomainEventArgs.idDisposed. Errors are
        /// swallowed. If DetachIcon throws, bi keeps its value and the next call tries again.
        /// </summary>
        private void ReleaseInitializedStack()
        {
            try
            {
                if (bi != null)
                {
                    bi.DetachIcon();
                    bi = DomainEventArgs.idDisposed;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Adder for bj, built the same way as the bh accessors.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized), SpecialName]
        public void add_OrderAssembly(EventHandler handler) {
            bj = AssistantQueue.ExtractActivator(RegistryHelper.ExtractActivator(bj, handler));
        }

        [MethodImpl(MethodImplOptions.Synchronized), SpecialName]
        public void remove_OrderAssembly(EventHandler handler) {
            bj = AssistantQueue.ExtractActivator(FunctionTable.ExtractActivator(bj, handler));
        }

        /// <summary>
        /// Same release pattern as ReleaseInitializedStack, applied to bk. OrderAssembly calls it
        /// once its threshold is reached.
        /// </summary>
        private void DisconnectXmlFile()
        {
            try
            {
                if (bk != null)
                {
                    bk.DetachIcon();
                    bk = DomainEventArgs.idDisposed;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Releases bl. When stopFirst is true it first calls bl.ExtractActivator with a constant.
        /// It then hands bl to BitmapQueue and replaces it with PackageInfo.idDisposed. If either
        /// call throws, the error is swallowed and bl keeps its value.
        /// </summary>
        private void InsertVector(bool stopFirst)
        {
            try
            {
                if (bl != null)
                {
                    if (stopFirst)
                    {
                        bl.ExtractActivator(StreamLoader.ExtractActivator(6704));
                    }
                    BitmapQueue.ExtractActivator(bl);
                    bl = PackageInfo.idDisposed;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Calls FindMenuItem before reading bm, so reading this property can run kc when bm holds
        /// the value tested there.
        /// </summary>
        public virtual Window BatchBuildDatabase {
            get {
                FindMenuItem();
                return bm;
            }
        }

        /// <summary>
        /// Reads from be by a Window key. When ControlSet reports an entry, it returns the
        /// exception taken out through ReferenceSerializer and MenuOptions; otherwise it returns
        /// null. be is also the first argument of every MenuItemQueue call that receives a caught
        /// exception with a Window value.
        /// </summary>
        public System.Exception ResolveDrive(Window state)
        {
            if (ControlSet.ExtractActivator(be, (object)state))
            {
                return MenuOptions.ExtractActivator(ReferenceSerializer.ExtractActivator(be, (object)state));
            }
            return null;
        }
        /// <summary>
        /// Runs kc only when bm, as an int, equals a StreamLoader constant; any other value does
        /// nothing.
        /// </summary>
        internal void FindMenuItem()
        {
            if ((int)bm == StreamLoader.ExtractActivator(6708))
            {
                kc();
            }
        }
        /// <summary>
        /// Builds the DeploymentSite through the virtual SaveOutline on first use and caches it in
        /// bn, so a subclass can supply its own site.
        /// </summary>
        [SpecialName]
        internal DeploymentSite get_ResolveDrive()
        {
			if (bn == null)
			{
				bn = SaveOutline();
			}
            return bn;
        }
        internal virtual DeploymentSite SaveOutline()
        {
			return new DeploymentSite(this);
        }
        /// <summary>
        /// Same lazy pattern for bo, with the virtual SelectEditor as the factory.
        /// </summary>
        [SpecialName]
        internal ConditionSite get_ConditionSite()
        {
			if (bo == null)
			{
				bo = SelectEditor();
			}
            return bo;
        }
        internal virtual ConditionSite SelectEditor()
        {
			return new ConditionSite(this);
        }
        /// <summary>
        /// Turns value into an int. When ActivatorTable.ma accepts value, it returns
        /// get_NavigatePane(). Otherwise WindowToken converts what CleanTemplate gives for value
        /// and a PluginInfo string. A null from CleanTemplate, or any exception, falls through to
        /// the default constant.
        /// </summary>
        public virtual int RegisterDrive(string value) {
            if (ActivatorTable.ma(value)) {
                return get_NavigatePane();
            }

            try
            {
                // The same PluginInfo string is joined with ag and bp through ClientInfo when the
                // request values are built below.
                string text = CleanTemplate(value, PluginInfo.ExtractActivator(3590));
                if (text != null)
                {
                    return WindowToken.ExtractActivator(text);
                }
            }
            catch
            {
            }
            return StreamLoader.ExtractActivator(6712);
        }

        [SpecialName]
        public string get_DisconnectXmlFile() {
            return bp;
        }

        [SpecialName]
        public void set_DisconnectXmlFile(string value) {
            bp = value;
        }

        /// <summary>
        /// Sets a bm flag, then sends three pairs to a PluginInfo action. If the reply equals the
        /// string made from a Window value, it sets another flag. Otherwise it builds a
        /// ControlService from the reply and lineCount, and if ReduceToolbox passes, merges it
        /// through JoinAssembly. Exceptions go to MenuItemQueue.
        /// </summary>
        private void DeployQueue() {
            bm |= (Window)StreamLoader.ExtractActivator(6716);
            try
            {
                // names and values are parallel: each value belongs to the name at the same index,
                // and both sizes come from StreamLoader constants.
                string[] names = StoreList.ExtractActivator(StreamLoader.ExtractActivator(6720));
				names[StreamLoader.ExtractActivator(6724)] = PluginInfo.ExtractActivator(9480);
				names[StreamLoader.ExtractActivator(6728)] = PluginInfo.ExtractActivator(9503);
				names[StreamLoader.ExtractActivator(6732)] = PluginInfo.ExtractActivator(9538);
				string[] values = StoreList.ExtractActivator(StreamLoader.ExtractActivator(6736));
				// The first value is ag joined with bp through ClientInfo and a PluginInfo string,
				// then passed through kr.
				values[StreamLoader.ExtractActivator(6740)] = kr(ClientInfo.ExtractActivator(ag, PluginInfo.ExtractActivator(3590), bp));
				values[StreamLoader.ExtractActivator(6744)] = SymbolInfo.ExtractActivator(OrderStore());
				values[StreamLoader.ExtractActivator(6748)] = colorToken;
				// The shared request method throws when syncObjectHandle is missing, and the catch
				// below passes that exception to MenuItemQueue.
				string response = ResolveDrive(PluginInfo.ExtractActivator(9571), names, values);
                if (!ActivatorTable.ma(response))
                {
                    response = InsertVector(response);
                    if (!ActivatorTable.ma(response))
                    {
                        // FileTree compares the reply with the text of a Window value. A match
                        // only sets a flag and skips building an instance.
                        if (FileTree.ExtractActivator(response, FunctionConverter.ExtractActivator((object)(Window)StreamLoader.ExtractActivator(6752))))
                        {
                            bm |= (Window)StreamLoader.ExtractActivator(6756);
                        }
                        else
                        {
                            // The reply text goes to the two-argument constructor, and
                            // ReduceToolbox on the new instance decides whether the reply is
                            // applied.
                            var license = new ControlService(response, lineCount);
                            if (license != null)
                            {
                                if (license.ReduceToolbox())
                                {
                                    // bq is assigned before and after JoinAssembly. DisableAddin
                                    // returns at once whenever bq is true.
                                    bq = StreamLoader.ExtractActivator(6760) != 0;
                                    JoinAssembly(license);
                                    bq = StreamLoader.ExtractActivator(6764) != 0;
                                    // Plain assignment replaces every bm flag, including those set
                                    // earlier in this method.
                                    bm = (Window)StreamLoader.ExtractActivator(6768);
                                    // CleanFile runs unless get_JoinAction is true and
                                    // get_ListDomain is false. NavigateBookmark then runs in every
                                    // case.
                                    if (get_JoinAction()) {
                                        if (get_ListDomain()) {
                                            CleanFile();
                                        }
                                    }
                                    else
                                    {
                                        CleanFile();
                                    }
                                    NavigateBookmark();
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex) {
                MenuItemQueue.ExtractActivator(be, (object)(Window)StreamLoader.ExtractActivator(6772), ex);
            }
        }
        /// <summary>
        /// Sends the same three pairs as DeployQueue to the same action but changes no field. It
        /// only reports whether the reply yields a ControlService whose ReduceToolbox passes. It
        /// has no catch, so a failed request throws to the caller.
        /// </summary>
        private bool RemoveAddin()
        {
            string[] names = StoreList.ExtractActivator(StreamLoader.ExtractActivator(6776));
			names[StreamLoader.ExtractActivator(6780)] = PluginInfo.ExtractActivator(9480);
			names[StreamLoader.ExtractActivator(6784)] = PluginInfo.ExtractActivator(9503);
			names[StreamLoader.ExtractActivator(6788)] = PluginInfo.ExtractActivator(9538);
			string[] values = StoreList.ExtractActivator(StreamLoader.ExtractActivator(6792));
			values[StreamLoader.ExtractActivator(6796)] = kr(ClientInfo.ExtractActivator(ag, PluginInfo.ExtractActivator(3590), bp));
			values[StreamLoader.ExtractActivator(6800)] = SymbolInfo.ExtractActivator(OrderStore());
			values[StreamLoader.ExtractActivator(6804)] = colorToken;
			string response = ResolveDrive(PluginInfo.ExtractActivator(9571), names, values);
            if (!ActivatorTable.ma(response))
            {
                response = InsertVector(response);
                if (!ActivatorTable.ma(response))
                {
                    var license = new ControlService(response, lineCount);
                    if (license != null)
                    {
                        if (license.ReduceToolbox())
                        {
                            return StreamLoader.ExtractActivator(6808) != 0;
                        }
                    }
                }
            }
            return StreamLoader.ExtractActivator(6812) != 0;
        }
        /// <summary>
        /// Sets a bm flag and sends pairs to a different action, with ag alone in the first value
        /// and without bp. When DockingPaneInvoker accepts the reply, &amp;= clears bits of bm.
        /// After an exception the flag set at the start stays in place.
        /// </summary>
        private void PrintPlugin()
        {
            bm |= (Window)StreamLoader.ExtractActivator(6816);
            try
            {
                string[] names = StoreList.ExtractActivator(StreamLoader.ExtractActivator(6820));
				names[StreamLoader.ExtractActivator(6824)] = PluginInfo.ExtractActivator(9480);
				names[StreamLoader.ExtractActivator(6828)] = PluginInfo.ExtractActivator(9503);
				names[StreamLoader.ExtractActivator(6832)] = PluginInfo.ExtractActivator(9538);
				string[] values = StoreList.ExtractActivator(StreamLoader.ExtractActivator(6836));
				values[StreamLoader.ExtractActivator(6840)] = kr(ag);
				values[StreamLoader.ExtractActivator(6844)] = SymbolInfo.ExtractActivator(OrderStore());
				values[StreamLoader.ExtractActivator(6848)] = colorToken;
				string response = ResolveDrive(PluginInfo.ExtractActivator(9588), names, values);
                if (!ActivatorTable.ma(response))
                {
                    response = InsertVector(response);
                    if (!ActivatorTable.ma(response))
                    {
                        bool released = DockingPaneInvoker.ExtractActivator(response);
                        if (released)
                        {
                            bm &= (Window)StreamLoader.ExtractActivator(6852);
                        }
                    }
                }
            }
            catch (System.Exception ex) {
                MenuItemQueue.ExtractActivator(be, (object)(Window)StreamLoader.ExtractActivator(6856), ex);
            }
        }
        /// <summary>
        /// br feeds one of the early-return tests in DisableAddin.
        /// </summary>
        [SpecialName]
        public bool get_CheckAssistant() {
            return br;
        }

        [SpecialName]
        public void set_CheckAssistant(bool value) {
            br = value;
        }

        /// <summary>
        /// Sends the pairs to yet another action, but only after a chain of early returns. It
        /// returns while bq is true, and when any test on masked aj bits, cp, br or a bm flag
        /// fails. The reply is ignored and every exception is swallowed, so callers cannot tell
        /// whether a request went out.
        /// </summary>
        internal void DisableAddin()
        {
            if (bq) {
                return;
            }
            try
            {
                if (((int)(uint)aj & StreamLoader.ExtractActivator(6860)) != StreamLoader.ExtractActivator(6864))
                {
                    return;
                }
                // This return needs the masked aj bits to differ from the constant and cp to be
                // false.
                if (((int)(uint)aj & StreamLoader.ExtractActivator(6868)) != StreamLoader.ExtractActivator(6872) && !cp)
                {
                    return;
                }
                // This return needs both aj tests to hold and br to be false.
                if (((int)(uint)aj & StreamLoader.ExtractActivator(6876)) == StreamLoader.ExtractActivator(6880) && ((int)(uint)aj & StreamLoader.ExtractActivator(6884)) != StreamLoader.ExtractActivator(6888) && !br)
                {
                    return;
                }
                if (((int)bm & StreamLoader.ExtractActivator(6892)) != 0) {
                    return;
                }
                string[] names = StoreList.ExtractActivator(StreamLoader.ExtractActivator(6896));
				names[StreamLoader.ExtractActivator(6900)] = PluginInfo.ExtractActivator(9480);
				names[StreamLoader.ExtractActivator(6904)] = PluginInfo.ExtractActivator(9503);
				names[StreamLoader.ExtractActivator(6908)] = PluginInfo.ExtractActivator(9538);
				string[] values = StoreList.ExtractActivator(StreamLoader.ExtractActivator(6912));
				values[StreamLoader.ExtractActivator(6916)] = kr(ClientInfo.ExtractActivator(ag, PluginInfo.ExtractActivator(3590), bp));
				values[StreamLoader.ExtractActivator(6920)] = SymbolInfo.ExtractActivator(OrderStore());
				values[StreamLoader.ExtractActivator(6924)] = colorToken;
				ResolveDrive(PluginInfo.ExtractActivator(9619), names, values);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Calls the two-argument form with an empty extra value.
        /// </summary>
        public MenuItemFactory kj(string key) {
            return ResolveDrive(key, string.Empty);
        }

        /// <summary>
        /// Checks key with ReduceToolbox(string) first and returns a constant at once when that
        /// check fails. Otherwise it sends four pairs that include key and extra. A reply whose
        /// ConfigOptions value exceeds a constant is stored through set_ResolveDrive. A null reply,
        /// or a caught exception passed to MenuItemQueue, leads to the fall-through value.
        /// </summary>
        public MenuItemFactory ResolveDrive(string key, string extra) {
            try
            {
                if (!ReduceToolbox(key))
                {
                    return (MenuItemFactory)StreamLoader.ExtractActivator(6928);
                }
                string[] names = StoreList.ExtractActivator(StreamLoader.ExtractActivator(6932));
				names[StreamLoader.ExtractActivator(6936)] = PluginInfo.ExtractActivator(9640);
				names[StreamLoader.ExtractActivator(6940)] = PluginInfo.ExtractActivator(9503);
				names[StreamLoader.ExtractActivator(6944)] = PluginInfo.ExtractActivator(9653);
				names[StreamLoader.ExtractActivator(6948)] = PluginInfo.ExtractActivator(9538);
				string[] values = StoreList.ExtractActivator(StreamLoader.ExtractActivator(6952));
				// key and extra both pass through kr. The four names must stay in the same order
				// as these four values.
				values[StreamLoader.ExtractActivator(6956)] = kr(key);
				values[StreamLoader.ExtractActivator(6960)] = SymbolInfo.ExtractActivator(OrderStore());
				values[StreamLoader.ExtractActivator(6964)] = kr(extra);
				values[StreamLoader.ExtractActivator(6968)] = colorToken;
				string response = ResolveDrive(PluginInfo.ExtractActivator(9670), names, values);
                response = InsertVector(response);
                if (response != null) {
                    if (ConfigOptions.ExtractActivator(response) > StreamLoader.ExtractActivator(6972)) {
                        set_ResolveDrive(response);
                        return (MenuItemFactory)StreamLoader.ExtractActivator(6976);
                    }
				}
            }
            catch (System.Exception ex) {
                MenuItemQueue.ExtractActivator(be, (object)(Window)StreamLoader.ExtractActivator(6980), ex);
            }
            return (MenuItemFactory)StreamLoader.ExtractActivator(6984);
        }

        /// <summary>
        /// Same flow as the key-based ResolveDrive, without the ReduceToolbox pre-check and with
        /// only the key and colorToken pairs. A reply that passes the ConfigOptions test is stored
        /// through set_ResolveDrive. Anything else leads to the fall-through result, and an
        /// exception is first passed to MenuItemQueue.
        /// </summary>
        public bool ResolveAssembly(string key) {
            try
            {
                string[] names = StoreList.ExtractActivator(StreamLoader.ExtractActivator(6988));
				names[StreamLoader.ExtractActivator(6992)] = PluginInfo.ExtractActivator(9699);
				names[StreamLoader.ExtractActivator(6996)] = PluginInfo.ExtractActivator(9538);
				string[] values = StoreList.ExtractActivator(StreamLoader.ExtractActivator(7000));
				values[StreamLoader.ExtractActivator(7004)] = kr(key);
				values[StreamLoader.ExtractActivator(7008)] = colorToken;
				string response = ResolveDrive(PluginInfo.ExtractActivator(9716), names, values);
                response = InsertVector(response);
                if (response != null) {
                    if (ConfigOptions.ExtractActivator(response) > StreamLoader.ExtractActivator(7012)) {
                        set_ResolveDrive(response);
                        return StreamLoader.ExtractActivator(7016) != 0;
                    }
				}
            }
            catch (System.Exception ex) {
                MenuItemQueue.ExtractActivator(be, (object)(Window)StreamLoader.ExtractActivator(7020), ex);
            }
            return StreamLoader.ExtractActivator(7024) != 0;
        }

        /// <summary>
        /// Adder for bs, locked on the instance like the other accessors. ControlSettings casts the
        /// combined delegate.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized), SpecialName]
        public void add_ResolveDrive(ProcessTree handler) {
            bs = ControlSettings.ExtractActivator(RegistryHelper.ExtractActivator(bs, handler));
        }

        [MethodImpl(MethodImplOptions.Synchronized), SpecialName]
        public void remove_ResolveDrive(ProcessTree handler) {
            bs = ControlSettings.ExtractActivator(FunctionTable.ExtractActivator(bs, handler));
        }

		/// <summary>
		/// Raises bs with a TemplateSettings that wraps the request. The shared request method
		/// calls this before any other call on the request, so subscribers see it first. Nothing
		/// happens when no handler is attached.
		/// </summary>
		public virtual void ExtractActivator(System.Net.HttpWebRequest request) {
			if (bs != null) {
				TemplateSettings args = new TemplateSettings(request);
				TreeNodeTree.ExtractActivator(bs, this, args);
			}
		}

        /// <summary>
        /// Builds the address from syncObjectHandle and action, encodes names and values into a
        /// body, and sends it. It reads the whole reply and, when the reply is not empty, loads it
        /// as XML and replaces it with a value taken from the document. The reader and response are
        /// released in finally, even when reading or parsing fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        public string ResolveDrive(string action, string[] names, string[] values) {
            // Guards every request: with a null handle, or one whose ConfigOptions value is zero,
            // it throws before any request is created.
            if (syncObjectHandle == null || ConfigOptions.ExtractActivator(syncObjectHandle) == 0) {
                throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(9823));
            }

            string url = ActivatorTable.DetachIcon(syncObjectHandle, action);
            System.Net.HttpWebRequest request = BuilderSettings.ExtractActivator(SymbolConverter.ExtractActivator(url));
            ExtractActivator(request);
            ActionList.ExtractActivator(request, PluginInfo.ExtractActivator(10025));
            ToolboxDesigner.ExtractActivator(request, PluginInfo.ExtractActivator(10034));
            string body = ActivatorTable.ExtractActivator(names, values);
            // The body's size from DiskContext goes to MemoryEditor, and the same size decides
            // whether a request stream is opened and written at all.
            byte[] data = PartitionInfo.ExtractActivator(SelectionLoader.ExtractActivator(), body);
            MemoryEditor.ExtractActivator(request, (int)DiskContext.ExtractActivator(data));
            System.IO.Stream requestStream;
            if ((int)DiskContext.ExtractActivator(data) > StreamLoader.ExtractActivator(7028)) {
                requestStream = ImageTree.ExtractActivator(request);
                Line.ExtractActivator(requestStream, data, StreamLoader.ExtractActivator(7032), (int)DiskContext.ExtractActivator(data));
                ToolbarScope.ExtractActivator(requestStream);
            }
            // Each local starts at an idDisposed value, and finally checks each one for null
            // before releasing it.
            System.Net.WebResponse response = ContextDictionary.idDisposed;
            string result = FunctionInvoker.idDisposed;
            System.IO.StreamReader reader = ViewOptions.idDisposed;
            try {
                response = NodeToken.ExtractActivator(request);
                reader = Solution.ExtractActivator(PartitionDictionary.ExtractActivator(response));
                result = StreamScope.ExtractActivator(reader);
                if (ConfigOptions.ExtractActivator(result) > StreamLoader.ExtractActivator(7036)) {
                    try {
                        System.Xml.XmlDocument document = OptionsProvider.ExtractActivator();
                        // Clearing XmlResolver before loading keeps the parser from fetching
                        // external resources, such as a DTD, that the reply names.
                        document.XmlResolver = null;
                        ImageOptions.ExtractActivator(document, result);
                        result = VectorSite.ExtractActivator(ClientDictionary.ExtractActivator(document));
                    }
                    catch {
                        // Any parse failure is replaced by a NetworkEditor exception, so the
                        // original XML error does not reach the caller.
                        throw NetworkEditor.ExtractActivator(PluginInfo.ExtractActivator(10101));
                    }
                }
            }
            finally {
                if (reader != null) {
                    MenuItemResolver.ExtractActivator(reader);
                }
                if (response != null) {
                    DriveSite.ExtractActivator(response);
                }
            }
            // When ContextTree matches the reply against a PluginInfo string, NetworkAttribute
            // takes the reply and the ConfigOptions value of that string, and its result is thrown
            // inside a WindowDictionary.
            if (ContextTree.ExtractActivator(result, PluginInfo.ExtractActivator(10134))) {
                throw new WindowDictionary(NetworkAttribute.ExtractActivator(result, ConfigOptions.ExtractActivator(PluginInfo.ExtractActivator(10134))));
            }
            return result;
        }

        /// <summary>
        /// Calls ReduceToolbox and ignores its result, then compares masked aj bits with one
        /// constant and compares that 1-or-0 result with another.
        /// </summary>
        [SpecialName]
        public bool get_RebuildConfig() {
			this.ReduceToolbox();
            return (((int)(uint)aj & StreamLoader.ExtractActivator(7040)) == StreamLoader.ExtractActivator(7044) ? 1 : 0) == StreamLoader.ExtractActivator(7048);
        }

        /// <summary>
        /// Throws a DatabaseResolver exception unless an is true. Otherwise it ORs a mask into aj
        /// for true, or ANDs aj with another mask for false. The uint and int casts are needed
        /// because aj is a VectorSet.
        /// </summary>
        [SpecialName]
        public void set_RebuildConfig(bool value) {
            if (!an) {
				throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(7407));
            }
            if (value) {
                aj = (VectorSet)(uint)((int)(uint)aj | StreamLoader.ExtractActivator(7052));
            }
            else {
				aj = (VectorSet)(uint)((int)(uint)aj & StreamLoader.ExtractActivator(7056));
            }
        }
    }
}
