/*
 * Keeps a set of guarded settings, records in the bit field aj which of them are present, and runs
 * a chain of checks in jk that OR result bits into bi. Every setter except set_BuildWindow throws
 * unless an is set. After storing a value, each of those setters ORs or ANDs aj with a mask,
 * depending on whether the new value counts as present. Most getters call UpdateToolbar before
 * they read. jk runs one check for each enabled bit of aj and returns the accumulated bi, while
 * the timer callbacks ViewPage(object, EventArgs) and BuildClient(object, EventArgs) also add bits
 * and raise events.
 */
namespace SyroNor.Utility {
    using System;
    using System.Diagnostics;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;
    using System.Threading;
    using SyroNor.Core.Logging;

    internal partial class ResourceOptions {

        /// <summary>
        /// Stores the DateTime in av and keeps one bit of aj in step with it. When
        /// DeviceDictionary's comparison of av against DateTime.MaxValue is true, that bit is ORed
        /// in; otherwise aj is ANDed with a different mask. The value is always stored before the
        /// bit is updated.
        /// </summary>
        [SpecialName]
        public void set_BuildClient(DateTime e) {
            // This guard is shared by every setter except set_BuildWindow. When an is false the
            // exception built by PartitionTree is thrown and no field or bit changes.
            if (!this.an) {
                throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
            }
            this.av = e;
            if (DeviceDictionary.GenerateCondition(this.av, DateTime.MaxValue)) {
                this.aj = (SymbolEditor)(((int)this.aj) | WindowSettings.GenerateCondition(5504));
            }
            else {
                this.aj = (SymbolEditor)(((int)this.aj) & WindowSettings.GenerateCondition(5508));
            }
        }

        /// <summary>
        /// Calls UpdateToolbar for its side effects before returning aw. The bool result is ignored
        /// here, unlike in jk, so a failed refresh still returns the stored value.
        /// </summary>
        [SpecialName]
        public TimeSpan get_LicensePeriod() {
            this.UpdateToolbar();
            return this.aw;
        }

        [SpecialName]
        public void set_LicensePeriod(TimeSpan e) {
            if (!this.an) {
                throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
            }
            this.aw = e;
            // SelectionConverter reads aw by ref. When its result equals the constant, aj is ANDed
            // with one mask; otherwise it is ORed with another, so the bit follows whether aw
            // matches that value.
            if (SelectionConverter.GenerateCondition(ref this.aw) == WindowSettings.GenerateCondition(5512)) {
                this.aj = (SymbolEditor)(((int)this.aj) & WindowSettings.GenerateCondition(5516));
            }
            else {
                this.aj = (SymbolEditor)(((int)this.aj) | WindowSettings.GenerateCondition(5520));
            }
        }

        [SpecialName]
        public Boolean get_BatchBuildActivity() {
            this.UpdateToolbar();
            // The masked bits of aj are compared with one constant, turned into 1 or 0, and that
            // result is compared with a third constant. Whether true means "bits match" or "bits
            // differ" therefore rests on those constants. get_ProcessAction, get_Sort and
            // get_ExitPage use the same pattern.
            return ((((int)this.aj) & WindowSettings.GenerateCondition(5524)) == WindowSettings.GenerateCondition(5528) ? 1 : 0) == WindowSettings.GenerateCondition(5532);
        }

        [SpecialName]
        public DateTime get_ExpirationDate() {
            this.UpdateToolbar();
            // The date comes from the view page only while the tested bit differs from the
            // constant. Otherwise DateTime.MinValue is returned, so callers can treat MinValue as
            // "no date held".
            if ((((int)this.aj) & WindowSettings.GenerateCondition(5536)) != WindowSettings.GenerateCondition(5540)) {
                return this.get_ViewPage().get_CleanView();
            }
            else {
                return DateTime.MinValue;
            }
        }

        [SpecialName]
        public bool get_ProcessAction() {
            this.UpdateToolbar();
            return ((((int)this.aj) & WindowSettings.GenerateCondition(5544)) == WindowSettings.GenerateCondition(5548) ? 1 : 0) == WindowSettings.GenerateCondition(5552);
        }

        /// <summary>
        /// Refreshes through UpdateToolbar, then returns ax as stored, which may be null because
        /// the setter accepts null.
        /// </summary>
        [SpecialName]
        public String get_FindSolution() {
            this.UpdateToolbar();
            return this.ax;
        }

        [SpecialName]
        public void set_FindSolution(String e) {
            if (!this.an) {
                throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
            }
            else if (e != null && BitmapDesigner.GenerateCondition(e) > WindowSettings.GenerateCondition(5556)) {
                throw EditorManager.GenerateCondition(TextFileDictionary.GenerateCondition(7954));
            }
            this.ax = e;
            // A second length test, against its own constant, decides the aj bit. Null, or a
            // string that does not exceed that constant, takes the AND branch.
            if (this.ax != null && BitmapDesigner.GenerateCondition(this.ax) > WindowSettings.GenerateCondition(5560)) {
                this.aj = (SymbolEditor)(((int)this.aj) | WindowSettings.GenerateCondition(5564));
            }
            else {
                this.aj = (SymbolEditor)(((int)this.aj) & WindowSettings.GenerateCondition(5568));
            }
        }

        [SpecialName]
        public Boolean get_Sort() {
            this.UpdateToolbar();
            return ((((int)this.aj) & WindowSettings.GenerateCondition(5572)) == WindowSettings.GenerateCondition(5576) ? 1 : 0) == WindowSettings.GenerateCondition(5580);
        }

        [SpecialName]
        public byte[] get_BuildClient() {
            this.UpdateToolbar();
            return this.ay;
        }

        [SpecialName]
        public void set_BuildClient(byte[] e) {
            if (!this.an) {
                throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
            }
            else if (e == null || (int)BuilderSerializer.GenerateCondition(e) == 0) {
                this.ay = FileResolver.timerInitialized;
                this.aj = (SymbolEditor)(((int)this.aj) & WindowSettings.GenerateCondition(5584));
            }
            else {
                // The caller's array is stored as is, without copying, so the caller keeps a live
                // reference to ay.
                this.ay = e;
                this.aj = (SymbolEditor)(((int)this.aj) | WindowSettings.GenerateCondition(5588));
            }
        }

        [SpecialName]
        public String get_DisposeQueue() {
            this.UpdateToolbar();
            // The string form of ay, produced by CommandLoader, is returned only when get_ExitPage
            // reports true. Otherwise the result is string.Empty, not null.
            if (this.get_ExitPage()) {
                return CommandLoader.GenerateCondition(this.ay);
            }
            else {
                return string.Empty;
            }
        }

        [SpecialName]
        public void set_DisposeQueue(String e) {
            if (!this.an) {
                throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
            }
            else if (e == null || BitmapDesigner.GenerateCondition(e) == 0) {
                return;
            }
            // The string is turned into bytes by EditorSite and routed through
            // set_BuildClient(byte[]), so the aj bit update and the empty-array handling stay in
            // one place. The an guard runs a second time there.
            byte[] license = EditorSite.GenerateCondition(e);
            this.set_BuildClient(license);
        }

        [SpecialName]
        public Boolean get_ExitPage() {
            this.UpdateToolbar();
            return ((((int)this.aj) & WindowSettings.GenerateCondition(5592)) == WindowSettings.GenerateCondition(5596) ? 1 : 0) == WindowSettings.GenerateCondition(5600);
        }

        /// <summary>
        /// Recomputes bytes through EnableStream and compares them with ay. A length mismatch
        /// returns one constant at once, any differing byte returns another, and a full match
        /// returns a third. An exception is logged through MenuDictionary with ba and yields a
        /// fourth constant.
        /// </summary>
        public virtual bool DetachAddin() {
            try {
                byte[] temp = this.EnableStream();
                // Lengths are compared first, so the loop that indexes temp up to ay's length
                // cannot run past the end of temp.
                if ((int)BuilderSerializer.GenerateCondition(this.ay) != (int)BuilderSerializer.GenerateCondition(temp)) {
                    return WindowSettings.GenerateCondition(5604) != 0;
                }
                int i = WindowSettings.GenerateCondition(5608);
                while (i < (int)BuilderSerializer.GenerateCondition(this.ay)) {
                    if (temp[i] != this.ay[i]) {
                        return WindowSettings.GenerateCondition(5612) != 0;
                    }
                    i += WindowSettings.GenerateCondition(5616);
                }
                return WindowSettings.GenerateCondition(5620) != 0;
            }
            catch (Exception e) {
                MenuDictionary.GenerateCondition(this.ba, (RegistryService)WindowSettings.GenerateCondition(5624), e);
                return WindowSettings.GenerateCondition(5628) != 0;
            }
        }

        /// <summary>
        /// Plain accessor pair for az, with no an guard and no UpdateToolbar call. az decides in
        /// EnableStream whether the bytes pass through ProcessSite, so changing it changes what ay
        /// must equal in DetachAddin.
        /// </summary>
        [SpecialName]
        public bool get_BuildWindow() {
            return this.az;
        }

        [SpecialName]
        public void set_BuildWindow(bool e) {
            this.az = e;
        }

        /// <summary>
        /// Builds the byte array from ConfigSettings' value and a string from ActivitySettings
        /// using DatabaseService. If ActivitySettings throws, the empty string is used instead and
        /// no error escapes. DetachAddin and jp both use this result.
        /// </summary>
        public virtual byte[] EnableStream() {
            string connection = string.Empty;
            try {
                connection = ActivitySettings.GenerateCondition();
            }
            catch {
            }
            byte[] license = DatabaseService.GenerateCondition(ConfigSettings.GenerateCondition(), connection);
            if (this.az) {
                // Runs only when az is set. It passes the bytes through ProcessSite with a uint
                // constant, so the same inputs give different bytes depending on az.
                license = ProcessSite.GenerateCondition(license, (uint)WindowSettings.GenerateCondition(5632));
            }
            return license;
        }

        /// <summary>
        /// Produces the string form of EnableStream's bytes with the same CommandLoader conversion
        /// that get_DisposeQueue applies to ay. When ContextEditor reports true for the array,
        /// string.Empty is returned instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        public string jp() {
            string key = string.Empty;
            byte[] license = this.EnableStream();
            if (ContextEditor.GenerateCondition((Array)license)) {
                return key;
            }
            key = CommandLoader.GenerateCondition(license);
            return key;
        }

        /// <summary>
        /// Virtual hook returning a constant. jk checks it before deciding whether to start the kj
        /// worker thread, so a subclass can switch that branch on or off.
        /// </summary>
        internal virtual bool CleanView() {
            return WindowSettings.GenerateCondition(5636) != 0;
        }

        /// <summary>
        /// Virtual hook returning a constant. jk checks it in both paths that can start the kl
        /// worker thread.
        /// </summary>
        internal virtual bool IncreaseToolbar() {
            return WindowSettings.GenerateCondition(5640) != 0;
        }

        /// <summary>
        /// Resets bi, then adds bits. If UpdateToolbar fails, one bit is ORed in and the method
        /// returns at once. Otherwise each section runs only when its aj bit differs from its
        /// constant, and sets its own bi bit on a failed or matched check. Exceptions inside a
        /// guarded section are logged and turned into bits so later checks still run. An exception
        /// escaping the whole body replaces bi with one fixed value.
        /// </summary>
        internal RegistryService jk() {
            try {
                this.bi = (RegistryService)WindowSettings.GenerateCondition(5644);
                // The early return skips every later check and also skips the closing
                // get_ViewPage().FreeCondition() call.
                if (!this.UpdateToolbar()) {
                    this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(5648));
                    return this.bi;
                }
                if ((((int)this.aj) & WindowSettings.GenerateCondition(5652)) != WindowSettings.GenerateCondition(5656)) {
                    // When ce is false, both hooks allow it and ReplaceAspect is false, ch is
                    // created through EditorEditor and a thread running kl is created and started.
                    // BuildAction and the kj thread are skipped on this path.
                    if (!this.ce && this.IncreaseToolbar() && this.get_EditIcon() && !this.ReplaceAspect()) {
                        this.ch = EditorEditor.GenerateCondition(WindowSettings.GenerateCondition(5660) != 0);
                        this.ci = SymbolTable.GenerateCondition(new ThreadStart(this.kl));
                        ResourceSerializer.GenerateCondition(this.ci);
                    }
                    else {
                        // bi was reset at the top of jk, so the bit tested next reflects what
                        // BuildAction set. The kl thread starts here only when that bit is clear
                        // and the same three conditions hold.
                        this.BuildAction();
                        if (((int)this.bi & WindowSettings.GenerateCondition(5664)) == 0) {
                            if (this.IncreaseToolbar()) {
                                if (this.get_EditIcon()) {
                                    if (!this.ReplaceAspect()) {
                                        this.ch = EditorEditor.GenerateCondition(WindowSettings.GenerateCondition(5668) != 0);
                                        this.ci = SymbolTable.GenerateCondition(new ThreadStart(this.kl));
                                        ResourceSerializer.GenerateCondition(this.ci);
                                    }
                                }
                            }
                        }
                        if (this.CleanView()) {
                            // The kj thread starts only when CleanView allows it,
                            // get_OpenDockingPane is true and bz exceeds a constant. cc is chosen
                            // from a bit of bi before the thread starts, so kj can see the value
                            // chosen at that moment.
                            if (this.get_OpenDockingPane() && this.bz > WindowSettings.GenerateCondition(5672)) {
                                this.ca = EditorEditor.GenerateCondition(WindowSettings.GenerateCondition(5676) != 0);
                                this.cb = SymbolTable.GenerateCondition(new ThreadStart(this.kj));
                                this.cc = (SelectionManager)((((int)this.bi & WindowSettings.GenerateCondition(5680)) == 0) ? WindowSettings.GenerateCondition(5688) : WindowSettings.GenerateCondition(5684));
                                ResourceSerializer.GenerateCondition(this.cb);
                            }
                        }
                    }
                }
                if (this.CloseDatabase()) {
                    this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(5692));
                }
                if ((((int)this.aj) & WindowSettings.GenerateCondition(5696)) != WindowSettings.GenerateCondition(5700)) {
                    // BatchBuildQueue is called only for its side effects. Its outcome does not
                    // change bi.
                    this.BatchBuildQueue();
                }
                if ((((int)this.aj) & WindowSettings.GenerateCondition(5704)) != WindowSettings.GenerateCondition(5708)) {
                    // A false result from DetachAddin, meaning the recomputed bytes did not match
                    // ay or the comparison threw, is recorded as its own bit.
                    if (!this.DetachAddin()) {
                        this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(5712));
                    }
                }
                if ((((int)this.aj) & WindowSettings.GenerateCondition(5716)) != WindowSettings.GenerateCondition(5720)) {
                    // Compares the value from AssistantLayout with av through GroupEventArgs and
                    // records a true result as a bit.
                    if (GroupEventArgs.GenerateCondition(AssistantLayout.GenerateCondition(), this.av)) {
                        this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(5724));
                    }
                }
                if ((((int)this.aj) & WindowSettings.GenerateCondition(5728)) != WindowSettings.GenerateCondition(5732)) {
                    // The two DockingPaneInvoker tests are independent. One compares against a
                    // constant and one against zero, each with a further aj bit, so both bits can
                    // be set in one pass.
                    if ((int)DockingPaneInvoker.GenerateCondition() == WindowSettings.GenerateCondition(5736) && (((int)this.aj) & WindowSettings.GenerateCondition(5740)) == WindowSettings.GenerateCondition(5744)) {
                        this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(5748));
                    }
                    if ((int)DockingPaneInvoker.GenerateCondition() == 0 && (((int)this.aj) & WindowSettings.GenerateCondition(5752)) == WindowSettings.GenerateCondition(5756)) {
                        this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(5760));
                    }
                }
                // This inner try keeps a failure in ReplacePlugin from reaching the outer catch,
                // which would discard every bit collected so far.
                try {
                    if ((((int)this.aj) & WindowSettings.GenerateCondition(5764)) != WindowSettings.GenerateCondition(5768)) {
                        this.get_ViewPage().ReplacePlugin();
                    }
                }
                catch (Exception e) {
                    MenuDictionary.GenerateCondition(this.ba, (RegistryService)WindowSettings.GenerateCondition(5772), e);
                    this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(5776));
                }
                if ((((int)this.aj) & WindowSettings.GenerateCondition(5780)) != WindowSettings.GenerateCondition(5784)) {
                    if (this.get_ViewPage().get_EnableStream()) {
                        this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(5788));
                    }
                }
                if ((((int)this.aj) & WindowSettings.GenerateCondition(5792)) != WindowSettings.GenerateCondition(5796)) {
                    // This check and the next two compare values from the view page against the
                    // limits nameLength, rootData and filterToken. Exceeding a limit ORs in the
                    // bit for that limit.
                    if (this.get_ViewPage().get_IncreaseToolbar() > this.nameLength) {
                        this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(5800));
                    }
                }
                if ((((int)this.aj) & WindowSettings.GenerateCondition(5804)) != WindowSettings.GenerateCondition(5808)) {
                    if (this.get_ViewPage().get_EnableStream() > this.rootData) {
                        this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(5812));
                    }
                }
                if ((((int)this.aj) & WindowSettings.GenerateCondition(5816)) != WindowSettings.GenerateCondition(5820)) {
                    if (this.get_ViewPage().get_CleanView() > this.filterToken) {
                        this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(5824));
                    }
                }
                if ((((int)this.aj) & WindowSettings.GenerateCondition(5828)) != WindowSettings.GenerateCondition(5832)) {
                    try {
                        // Builds bh from ap, passed twice, and a string combined from a text entry
                        // and ag. If ReferenceConverter rejects it, DisposeQueue(bool) runs before
                        // the bit is set, and the catch does the same cleanup before logging.
                        this.bh = new DiskScope(this.ap, this.ap, FileService.GenerateCondition(TextFileDictionary.GenerateCondition(8049), this.ag));
                        if (!ReferenceConverter.GenerateCondition(this.bh, WindowSettings.GenerateCondition(5836), WindowSettings.GenerateCondition(5840) != 0)) {
                            this.DisposeQueue(WindowSettings.GenerateCondition(5844) != 0);
                            this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(5848));
                        }
                    }
                    catch (Exception e) {
                        this.DisposeQueue(WindowSettings.GenerateCondition(5852) != 0);
                        MenuDictionary.GenerateCondition(this.ba, (RegistryService)WindowSettings.GenerateCondition(5856), e);
                        this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(5860));
                    }
                }
                if ((((int)this.aj) & WindowSettings.GenerateCondition(5864)) != WindowSettings.GenerateCondition(5868)) {
                    try {
                        // be is created with a first argument of aq times two constants and with
                        // ViewPage(object, EventArgs) as its callback, which ends it through jo.
                        // If construction throws, jo runs first so no partial state is left, then
                        // the failure is logged and a bit is set.
                        this.be = new VectorCollection((uint)(this.aq * WindowSettings.GenerateCondition(5872) * WindowSettings.GenerateCondition(5876)), (uint)WindowSettings.GenerateCondition(5880), new EventHandler(this.ViewPage));
                    }
                    catch (Exception e) {
                        this.jo();
                        MenuDictionary.GenerateCondition(this.ba, (RegistryService)WindowSettings.GenerateCondition(5884), e);
                        this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(5888));
                    }
                }
                if ((((int)this.aj) & WindowSettings.GenerateCondition(5892)) != WindowSettings.GenerateCondition(5896)) {
                    try {
                        // num is how far the view page's counter is below parentLog. When num is
                        // at or below the constant, the bit is set and bg is never created.
                        // Otherwise bg is created with both sizes derived from bc and BuildClient
                        // as its callback.
                        int num = this.parentLog - this.get_ViewPage().get_FreeCondition();
                        if (num <= WindowSettings.GenerateCondition(5900)) {
                            this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(5904));
                        }
                        else {
                            int f = ResourceOptions.bc;
                            int c = ResourceOptions.bc;
                            this.bg = new VectorCollection((uint)(f * WindowSettings.GenerateCondition(5908) * WindowSettings.GenerateCondition(5912)), (uint)(c * WindowSettings.GenerateCondition(5916) * WindowSettings.GenerateCondition(5920)), new EventHandler(this.BuildClient));
                        }
                    }
                    catch (Exception e) {
                        this.jq();
                        MenuDictionary.GenerateCondition(this.ba, (RegistryService)WindowSettings.GenerateCondition(5924), e);
                        this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(5928));
                    }
                }
                if ((((int)this.aj) & WindowSettings.GenerateCondition(5932)) != WindowSettings.GenerateCondition(5936)) {
                    // FreeCondition compares the calling assembly found by FindSolution with br,
                    // and a false result is recorded as a bit.
                    if (!this.FreeCondition()) {
                        this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(5940));
                    }
                }
                if ((((int)this.aj) & WindowSettings.GenerateCondition(5944)) != WindowSettings.GenerateCondition(5948)) {
                    if (!this.ReplacePlugin()) {
                        this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(5952));
                    }
                }
                if ((((int)this.aj) & WindowSettings.GenerateCondition(5956)) != WindowSettings.GenerateCondition(5960)) {
                    if (!this.CopyBookmark()) {
                        this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(5964));
                    }
                }
                if ((((int)this.aj) & WindowSettings.GenerateCondition(5968)) != WindowSettings.GenerateCondition(5972)) {
                    try {
                        // A true result from DialogTree.kn sets one bit. If kn throws, the
                        // exception is logged and a different bit is set, so the two outcomes can
                        // be told apart.
                        if (DialogTree.kn()) {
                            this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(5976));
                        }
                    }
                    catch (Exception e) {
                        MenuDictionary.GenerateCondition(this.ba, (RegistryService)WindowSettings.GenerateCondition(5980), e);
                        this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(5984));
                    }
                }
                if ((((int)this.aj) & WindowSettings.GenerateCondition(5988)) != WindowSettings.GenerateCondition(5992)) {
                    if (!this.SplitPath()) {
                        this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(5996));
                    }
                }
                if ((((int)this.aj) & WindowSettings.GenerateCondition(6000)) != WindowSettings.GenerateCondition(6004)) {
                    // PathAttribute combines au with a value from WindowSettings.jj, and the
                    // result is turned into a long by ConfigDesigner. moment is then reused for
                    // AssistantLayout's value because ConfigDesigner takes it by ref. The bit is
                    // set when the first long is greater.
                    DateTime moment = PathAttribute.GenerateCondition(ref this.au, WindowSettings.jj(6008));
                    long toReverse = ConfigDesigner.GenerateCondition(ref moment);
                    moment = AssistantLayout.GenerateCondition();
                    if (toReverse > ConfigDesigner.GenerateCondition(ref moment)) {
                        this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(6016));
                    }
                }
                if ((((int)this.aj) & WindowSettings.GenerateCondition(6020)) != WindowSettings.GenerateCondition(6024)) {
                    if (!this.DisconnectDomain()) {
                        this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(6028));
                    }
                }
                // This section is gated by al rather than aj and tests against zero directly. The
                // bit is set when ExitResource returns true.
                if (((int)this.al & WindowSettings.GenerateCondition(6032)) != 0) {
                    if (this.ExitResource()) {
                        this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(6036));
                    }
                }
                // Runs last and inside the outer try, so an exception here still replaces all
                // collected bits with the fixed failure value.
                this.get_ViewPage().FreeCondition();
            }
            catch (Exception e) {
                // The failure is logged and bi is overwritten rather than ORed, so bits set
                // earlier in this call are lost.
                MenuDictionary.GenerateCondition(this.ba, (RegistryService)WindowSettings.GenerateCondition(6040), e);
                this.bi = (RegistryService)WindowSettings.GenerateCondition(6044);
            }
            return this.bi;
        }

        /// <summary>
        /// Wraps BuildDirectory so any exception it lets through becomes a constant result instead
        /// of reaching jk.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ExitResource() {
            try {
                return this.BuildDirectory();
            }
            catch {
                return WindowSettings.GenerateCondition(6120) != 0;
            }
        }

        /// <summary>
        /// Applies the same masked two-comparison pattern as the flag getters to a value from
        /// Template. An exception is logged through MenuDictionary with ba and returns a constant.
        /// </summary>
        private bool BuildDirectory() {
            try {
                return ((Template.GenerateCondition(WindowSettings.GenerateCondition(6124)) & WindowSettings.GenerateCondition(6128)) == WindowSettings.GenerateCondition(6132) ? 1 : 0) == WindowSettings.GenerateCondition(6136);
            }
            catch (Exception e) {
                MenuDictionary.GenerateCondition(this.ba, (RegistryService)WindowSettings.GenerateCondition(6140), e);
                return WindowSettings.GenerateCondition(6144) != 0;
            }
        }

        /// <summary>
        /// Wraps ListStub so any exception it lets through becomes a constant result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SplitPath() {
            try {
                return this.ListStub();
            }
            catch {
                return WindowSettings.GenerateCondition(6220) != 0;
            }
        }

        /// <summary>
        /// Reads a path by reflection: it loads an assembly through ServerToken, finds a type in it
        /// and reads a static property, passing null as the target. It then follows two instance
        /// properties, each looked up on the runtime type of the previous value, and converts the
        /// last value to a string. The entries of handlerID are then tested against that string,
        /// and a match returns one constant, no match another and an exception a third.
        /// </summary>
        private bool ListStub() {
            try {
                Assembly a = ServerToken.GenerateCondition(TextFileDictionary.GenerateCondition(8064));
                Type treeNodeWithAddress = MethodSettings.GenerateCondition(a, TextFileDictionary.GenerateCondition(8085));
                PropertyInfo pathProperty = DirectoryService.GenerateCondition(treeNodeWithAddress, TextFileDictionary.GenerateCondition(8130), (BindingFlags)WindowSettings.GenerateCondition(6224));
                object obj = DomainSite.GenerateCondition(pathProperty, null, File.timerInitialized);
                pathProperty = DirectoryService.GenerateCondition(RegistryManager.GenerateCondition(obj), TextFileDictionary.GenerateCondition(8145), (BindingFlags)WindowSettings.GenerateCondition(6228));
                object p1 = DomainSite.GenerateCondition(pathProperty, obj, File.timerInitialized);
                pathProperty = DirectoryService.GenerateCondition(RegistryManager.GenerateCondition(p1), TextFileDictionary.GenerateCondition(8160), (BindingFlags)WindowSettings.GenerateCondition(6232));
                object p2 = DomainSite.GenerateCondition(pathProperty, p1, File.timerInitialized);
                string path = ProcessTable.GenerateCondition(p2);
                // Creates the separator array with a length taken from a constant and fills one
                // slot with a char constant before splitting handlerID.
                char[] separators = FileContext.GenerateCondition(WindowSettings.GenerateCondition(6236));
                separators[WindowSettings.GenerateCondition(6240)] = (char)WindowSettings.GenerateCondition(6244);
                string[] assemblyLists = WindowFactory.GenerateCondition(this.handlerID, separators);
                int i = WindowSettings.GenerateCondition(6248);
                while (i < (int)EditorHelper.GenerateCondition(assemblyLists)) {
                    string assemblyList = assemblyLists[i];
                    // Each handlerID entry is combined with a text entry, transformed by
                    // ContextEditor.lg and compiled into a Regex. The first entry whose pattern
                    // matches path ends the loop.
                    string file = ContextEditor.lg(FileService.GenerateCondition(assemblyList, TextFileDictionary.GenerateCondition(8167)));
                    Regex expression = ControlSerializer.GenerateCondition(file);
                    if (EditorProvider.GenerateCondition(expression, path)) {
                        return WindowSettings.GenerateCondition(6252) != 0;
                    }
                    i += WindowSettings.GenerateCondition(6256);
                }
            }
            catch (Exception e) {
                MenuDictionary.GenerateCondition(this.ba, (RegistryService)WindowSettings.GenerateCondition(6260), e);
                return WindowSettings.GenerateCondition(6264) != 0;
            }
            return WindowSettings.GenerateCondition(6268) != 0;
        }

        /// <summary>
        /// Normalizes e through BookmarkProvider, fills ten slots of a name array and returns one
        /// constant as soon as TemplateService matches e against any slot, or another constant if
        /// none match. FindSolution uses the result to skip stack frames whose assembly name
        /// matches this list.
        /// </summary>
        private bool ViewPage(string e) {
            e = BookmarkProvider.GenerateCondition(e);
            string[] nameSpaces = PartitionContext.GenerateCondition(WindowSettings.GenerateCondition(6272));
            nameSpaces[WindowSettings.GenerateCondition(6276)] = TextFileDictionary.GenerateCondition(8170);
            nameSpaces[WindowSettings.GenerateCondition(6280)] = TextFileDictionary.GenerateCondition(8203);
            nameSpaces[WindowSettings.GenerateCondition(6284)] = TextFileDictionary.GenerateCondition(8236);
            nameSpaces[WindowSettings.GenerateCondition(6288)] = TextFileDictionary.GenerateCondition(8269);
            nameSpaces[WindowSettings.GenerateCondition(6292)] = TextFileDictionary.GenerateCondition(8302);
            nameSpaces[WindowSettings.GenerateCondition(6296)] = TextFileDictionary.GenerateCondition(8335);
            nameSpaces[WindowSettings.GenerateCondition(6300)] = TextFileDictionary.GenerateCondition(8368);
            nameSpaces[WindowSettings.GenerateCondition(6304)] = TextFileDictionary.GenerateCondition(8401);
            nameSpaces[WindowSettings.GenerateCondition(6308)] = TextFileDictionary.GenerateCondition(8434);
            nameSpaces[WindowSettings.GenerateCondition(6312)] = TextFileDictionary.GenerateCondition(8467);
            int i = WindowSettings.GenerateCondition(6316);
            while (i < (int)EditorHelper.GenerateCondition(nameSpaces)) {
                string nameSpace = nameSpaces[i];
                if (TemplateService.GenerateCondition(e, nameSpace)) {
                    return WindowSettings.GenerateCondition(6320) != 0;
                }
                i += WindowSettings.GenerateCondition(6324);
            }
            return WindowSettings.GenerateCondition(6328) != 0;
        }

        /// <summary>
        /// Walks the current stack from a start index. For each frame with a method and a declaring
        /// type, it takes that type's assembly and caches the first one whose name ViewPage(string)
        /// does not match in bs. Once bs is set it is never searched again. Exceptions are
        /// swallowed, which leaves bs null.
        /// </summary>
        private void FindSolution() {
            try {
                if (this.bs == null) {
                    StackTrace stack = ConfigTable.GenerateCondition(WindowSettings.GenerateCondition(6332) != 0);
                    int frameIndex = WindowSettings.GenerateCondition(6336);
                    while (frameIndex < SelectionDictionary.GenerateCondition(stack)) {
                        StackFrame frame = OutlineSettings.GenerateCondition(stack, frameIndex);
                        MethodBase method = SolutionLayout.GenerateCondition(frame);
                        if (method != null) {
                            Type declaringType = TextFileHelper.GenerateCondition(method);
                            if (declaringType != null) {
                                Assembly assembly = PageEventArgs.GenerateCondition(declaringType);
                                if (!this.ViewPage(BookmarkLayout.GenerateCondition(OutlineEditor.GenerateCondition(assembly)))) {
                                    this.bs = assembly;
                                    return;
                                }
                            }
                        }
                        frameIndex += WindowSettings.GenerateCondition(6340);
                    }
                }
            }
            catch {
            }
        }

        /// <summary>
        /// Runs FindSolution, then compares the name of the cached assembly with br. If no assembly
        /// was found, the thrown exception is caught and logged in this method and the result is a
        /// constant, the same path any other failure takes.
        /// </summary>
        internal virtual bool FreeCondition() {
            AssemblyName path;
            try {
                this.FindSolution();
                if (this.bs == null) {
                    throw ReferenceToken.GenerateCondition(TextFileDictionary.GenerateCondition(8500));
                }
                path = OutlineEditor.GenerateCondition(this.bs);
                return this.ViewPage(path);
            }
            catch (Exception e) {
                MenuDictionary.GenerateCondition(this.ba, (RegistryService)WindowSettings.GenerateCondition(6344), e);
            }
            return WindowSettings.GenerateCondition(6348) != 0;
        }

        /// <summary>
        /// Each bit of bq turns on one comparison between e and br: the names through GroupSite and
        /// AddinSet, four values read from PartitionSerializer's result, and ConnectionInvoker's
        /// data through ContextEditor with constant offsets and length. The first enabled
        /// comparison that fails returns early. When bq has none of these bits, the final constant
        /// is returned without comparing anything.
        /// </summary>
        internal bool ViewPage(AssemblyName e) {
            if (((int)this.bq & WindowSettings.GenerateCondition(6352)) != 0) {
                if (AddinSet.GenerateCondition(GroupSite.GenerateCondition(e), GroupSite.GenerateCondition(this.br))) {
                    return WindowSettings.GenerateCondition(6356) != 0;
                }
            }
            if (((int)this.bq & WindowSettings.GenerateCondition(6360)) != 0) {
                if (ActivatorDictionary.GenerateCondition(PartitionSerializer.GenerateCondition(e)) != ActivatorDictionary.GenerateCondition(PartitionSerializer.GenerateCondition(this.br))) {
                    return WindowSettings.GenerateCondition(6364) != 0;
                }
            }
            if (((int)this.bq & WindowSettings.GenerateCondition(6368)) != 0) {
                if (DeploymentSettings.GenerateCondition(PartitionSerializer.GenerateCondition(e)) != DeploymentSettings.GenerateCondition(PartitionSerializer.GenerateCondition(this.br))) {
                    return WindowSettings.GenerateCondition(6372) != 0;
                }
            }
            if (((int)this.bq & WindowSettings.GenerateCondition(6376)) != 0) {
                if (SelectionFactory.GenerateCondition(PartitionSerializer.GenerateCondition(e)) != SelectionFactory.GenerateCondition(PartitionSerializer.GenerateCondition(this.br))) {
                    return WindowSettings.GenerateCondition(6380) != 0;
                }
            }
            if (((int)this.bq & WindowSettings.GenerateCondition(6384)) != 0) {
                if (FileTable.GenerateCondition(PartitionSerializer.GenerateCondition(e)) != FileTable.GenerateCondition(PartitionSerializer.GenerateCondition(this.br))) {
                    return WindowSettings.GenerateCondition(6388) != 0;
                }
            }
            if (((int)this.bq & WindowSettings.GenerateCondition(6392)) != 0) {
                if (!ContextEditor.GenerateCondition(ConnectionInvoker.GenerateCondition(e), WindowSettings.GenerateCondition(6396), ConnectionInvoker.GenerateCondition(this.br), WindowSettings.GenerateCondition(6400), WindowSettings.GenerateCondition(6404))) {
                    return WindowSettings.GenerateCondition(6408) != 0;
                }
            }
            return WindowSettings.GenerateCondition(6412) != 0;
        }

        /// <summary>
        /// Looks up a text entry through BitmapStack and compares the result by reference, not by
        /// value, with Symbol.timerInitialized, then applies the usual second comparison with a
        /// constant.
        /// </summary>
        private static bool SelectIcon() {
            return ((object)BitmapStack.GenerateCondition(TextFileDictionary.GenerateCondition(8945)) == (object)Symbol.timerInitialized ? 1 : 0) == WindowSettings.GenerateCondition(6424);
        }

        /// <summary>
        /// Callback for be. It ends be through jo, ORs a bit into bi outside any jk call, and
        /// raises bd with this as sender when a handler is attached.
        /// </summary>
        internal void ViewPage(object i, EventArgs e) {
            this.jo();
            this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(6480));
            if (this.bd != null) {
                ConnectionAttribute.GenerateCondition(this.bd, this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Callback for bg. Each call adds bc to the view page's counter. For example, with
        /// parentLog 100, a counter of 40 and bc 10, the sixth call brings the counter to 100,
        /// which meets the limit, so jq stops bg, a bit is ORed into bi and bf is raised if it has
        /// a handler.
        /// </summary>
        internal void BuildClient(object i, EventArgs e) {
            ConditionStack stack = this.get_ViewPage();
            stack.set_FreeCondition(stack.get_FreeCondition() + ResourceOptions.bc);
            if (this.get_ViewPage().get_FreeCondition() >= this.parentLog) {
                this.jq();
                this.bi = (RegistryService)((int)this.bi | WindowSettings.GenerateCondition(6484));
                if (this.bf != null) {
                    ConnectionAttribute.GenerateCondition(this.bf, this, EventArgs.Empty);
                }
            }
        }
    }
}
