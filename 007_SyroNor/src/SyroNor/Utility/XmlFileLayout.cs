/*
 * Extends AspectEventArgs with six more ProjectFactory values, on top of the two passed to the
 * base constructor, and moves them to and from bytes. DeployForm() writes all eight values after a
 * marker byte and a header built from parentUserData, while ReduceOutline() writes only the two
 * base values. The static DeployForm(byte[]) reads eight values in sequence with a moving offset,
 * and lv parses a different layout that is checked by its header and sized from a length field.
 * DirectoryTable reads the getters to carry out its private-key step.
 */
namespace SyroNor.Utility {
    internal class XmlFileLayout : AspectEventArgs {
        private readonly ProjectFactory fontList;
        private readonly ProjectFactory windowSet;
        private readonly ProjectFactory parentUserData;
        private readonly ProjectFactory nextUri;
        private readonly ProjectFactory session;
        private readonly ProjectFactory nameHandle;
        /// <summary>
        /// The base takes the first and third arguments, and the other six go into the fields in
        /// order.
        /// </summary>
        internal XmlFileLayout(ProjectFactory e, ProjectFactory x, ProjectFactory y, ProjectFactory @as, ProjectFactory by, ProjectFactory @do, ProjectFactory @if, ProjectFactory @in) : base(BuilderOptions.DeployForm(12160) != 0, e, y) {
            this.fontList = x;
            this.windowSet = @as;
            this.parentUserData = by;
            this.nextUri = @do;
            this.session = @if;
            this.nameHandle = @in;
        }
        internal byte[] DeployForm() {
            byte[] e = base.fontList.iv();
            byte[] x = base.windowSet.iv();
            byte[] y = this.fontList.iv();
            byte[] @as = this.windowSet.iv();
            byte[] by = this.parentUserData.iv();
            byte[] @do = this.nextUri.iv();
            byte[] @if = this.session.iv();
            byte[] @in = this.nameHandle.iv();
            // The buffer is sized as a fixed base count plus the length of all eight arrays, so it
            // fits the header and every value.
            byte[] @is = ProcessLoader.DeployForm(BuilderOptions.DeployForm(11904) + (int) NodeInvoker.DeployForm(e) + (int) NodeInvoker.DeployForm(x) + (int) NodeInvoker.DeployForm(y) + (int) NodeInvoker.DeployForm(@as) + (int) NodeInvoker.DeployForm(by) + (int) NodeInvoker.DeployForm(@do) + (int) NodeInvoker.DeployForm(@if) + (int) NodeInvoker.DeployForm(@in));
            @is[BuilderOptions.DeployForm(11908)] = (byte) BuilderOptions.DeployForm(11912);
            // The header is built from parentUserData.get_ReduceOutline() cast to short, so any
            // value outside the short range is cut down by the cast.
            byte[] ma = File.DeployForm((short) this.parentUserData.get_ReduceOutline());
            ConditionScope.DeployForm(ma, @is, BuilderOptions.DeployForm(11916));
            int mb = BuilderOptions.DeployForm(11920);
            // Each call writes one value at mb and returns the next write position, so the order
            // of the calls sets the layout.
            mb = AspectEventArgs.DeployForm(e, @is, mb);
            mb = AspectEventArgs.DeployForm(x, @is, mb);
            mb = AspectEventArgs.DeployForm(y, @is, mb);
            mb = AspectEventArgs.DeployForm(@as, @is, mb);
            mb = AspectEventArgs.DeployForm(by, @is, mb);
            mb = AspectEventArgs.DeployForm(@do, @is, mb);
            mb = AspectEventArgs.DeployForm(@if, @is, mb);
            mb = AspectEventArgs.DeployForm(@in, @is, mb);
            return @is;
        }
        internal byte[] ReduceOutline() {
            byte[] first = base.fontList.iv();
            byte[] second = base.windowSet.iv();
            byte[] buffer = ProcessLoader.DeployForm((int) NodeInvoker.DeployForm(first) + (int) NodeInvoker.DeployForm(second) + BuilderOptions.DeployForm(11924));
            buffer[BuilderOptions.DeployForm(11928)] = (byte) BuilderOptions.DeployForm(11932);
            byte[] header = File.DeployForm((short) this.parentUserData.get_ReduceOutline());
            ConditionScope.DeployForm(header, buffer, BuilderOptions.DeployForm(11936));
            int offset = BuilderOptions.DeployForm(11940);
            offset = AspectEventArgs.DeployForm(first, buffer, offset);
            offset = AspectEventArgs.DeployForm(second, buffer, offset);
            return buffer;
        }
        /// <summary>
        /// The eight arrays are read in sequence; each call moves x forward past the array it has
        /// just read.
        /// </summary>
        internal static XmlFileLayout DeployForm(byte[] e) {
            int x = BuilderOptions.DeployForm(11944);
            byte[] y = AspectEventArgs.DeployForm(e, ref x);
            byte[] @as = AspectEventArgs.DeployForm(e, ref x);
            byte[] by = AspectEventArgs.DeployForm(e, ref x);
            byte[] @do = AspectEventArgs.DeployForm(e, ref x);
            byte[] @if = AspectEventArgs.DeployForm(e, ref x);
            byte[] @in = AspectEventArgs.DeployForm(e, ref x);
            byte[] @is = AspectEventArgs.DeployForm(e, ref x);
            byte[] ma = AspectEventArgs.DeployForm(e, ref x);
            return new XmlFileLayout(new ProjectFactory(BuilderOptions.DeployForm(11948), y), new ProjectFactory(BuilderOptions.DeployForm(11952), @as), new ProjectFactory(BuilderOptions.DeployForm(11956), by), new ProjectFactory(BuilderOptions.DeployForm(11960), @do), new ProjectFactory(BuilderOptions.DeployForm(11964), @if), new ProjectFactory(BuilderOptions.DeployForm(11968), @in), new ProjectFactory(BuilderOptions.DeployForm(11972), @is), new ProjectFactory(BuilderOptions.DeployForm(11976), ma));
        }
        /// <summary>
        /// Builds an int from four bytes: the byte at x goes in unshifted, and the other three are
        /// shifted into place.
        /// </summary>
        private static int ExtractTemplate(byte[] e, int x) {
            return e[x + BuilderOptions.DeployForm(11980)] << BuilderOptions.DeployForm(11984) | e[x + BuilderOptions.DeployForm(11988)] << BuilderOptions.DeployForm(11992) | e[x + BuilderOptions.DeployForm(11996)] << BuilderOptions.DeployForm(12000) | e[x];
        }
        /// <summary>
        /// Uses the same four-byte layout as ExtractTemplate but returns uint, which lv uses to
        /// compare a header field.
        /// </summary>
        private static uint DeployForm(byte[] e, int x) {
            return (uint) e[x + BuilderOptions.DeployForm(12004)] << BuilderOptions.DeployForm(12008) | (uint) e[x + BuilderOptions.DeployForm(12012)] << BuilderOptions.DeployForm(12016) | (uint) e[x + BuilderOptions.DeployForm(12020)] << BuilderOptions.DeployForm(12024) | e[x];
        }
        internal static XmlFileLayout lv(byte[] e, int x) {
            if (e == null) {
                throw QueueScope.DeployForm(PluginTree.DeployForm(13479));
            }
            // Rejects a null array or a start offset past the end before any header byte is read.
            if (x >= (int) NodeInvoker.DeployForm(e)) {
                throw ViewQueue.DeployForm(PluginTree.DeployForm(13488));
            }
            try {
                // Checks fixed header bytes and a four-byte field; a mismatch throws, and the
                // catch below wraps that exception as well.
                if (e[x] != BuilderOptions.DeployForm(12040) || e[x + BuilderOptions.DeployForm(12044)] != BuilderOptions.DeployForm(12048) || e[x + BuilderOptions.DeployForm(12052)] != 0 || e[x + BuilderOptions.DeployForm(12056)] != 0 || (int) DeployForm(e, x + BuilderOptions.DeployForm(12060)) != BuilderOptions.DeployForm(12064)) {
                    throw TemplateDictionary.DeployForm(PluginTree.DeployForm(13525));
                }
                int y = ExtractTemplate(e, x + BuilderOptions.DeployForm(12068));
                byte[] @as = ProcessLoader.DeployForm(BuilderOptions.DeployForm(12072));
                DeviceManager.DeployForm(e, x + BuilderOptions.DeployForm(12076), @as, BuilderOptions.DeployForm(12080), BuilderOptions.DeployForm(12084));
                DirectoryDictionary.DeployForm(@as);
                int by = x + BuilderOptions.DeployForm(12088);
                // A field length of @do comes from the length read from the header, and the
                // smaller fields are half of that again, shifted once more.
                int @do = y >> BuilderOptions.DeployForm(12092);
                byte[] @if = ProcessLoader.DeployForm(@do);
                DeviceManager.DeployForm(e, by, @if, BuilderOptions.DeployForm(12096), @do);
                // Each copied array is handed to DirectoryDictionary.DeployForm right after the
                // copy, before by moves forward.
                DirectoryDictionary.DeployForm(@if);
                by += @do;
                int @in = @do >> BuilderOptions.DeployForm(12100);
                byte[] @is = ProcessLoader.DeployForm(@in);
                DeviceManager.DeployForm(e, by, @is, BuilderOptions.DeployForm(12104), @in);
                DirectoryDictionary.DeployForm(@is);
                by += @in;
                byte[] ma = ProcessLoader.DeployForm(@in);
                DeviceManager.DeployForm(e, by, ma, BuilderOptions.DeployForm(12108), @in);
                DirectoryDictionary.DeployForm(ma);
                by += @in;
                byte[] mb = ProcessLoader.DeployForm(@in);
                DeviceManager.DeployForm(e, by, mb, BuilderOptions.DeployForm(12112), @in);
                DirectoryDictionary.DeployForm(mb);
                by += @in;
                byte[] mc = ProcessLoader.DeployForm(@in);
                DeviceManager.DeployForm(e, by, mc, BuilderOptions.DeployForm(12116), @in);
                DirectoryDictionary.DeployForm(mc);
                by += @in;
                byte[] md = ProcessLoader.DeployForm(@in);
                DeviceManager.DeployForm(e, by, md, BuilderOptions.DeployForm(12120), @in);
                DirectoryDictionary.DeployForm(md);
                by += @in;
                byte[] me = ProcessLoader.DeployForm(@do);
                // The last field is copied only when the bounds check passes; otherwise me is
                // passed on as it was allocated.
                if (by + @do + x <= (int) NodeInvoker.DeployForm(e)) {
                    DeviceManager.DeployForm(e, by, me, BuilderOptions.DeployForm(12124), @do);
                    DirectoryDictionary.DeployForm(me);
                }
                // The constructor order differs from the read order: @if and me go to the base,
                // and @as becomes fontList.
                return new XmlFileLayout(new ProjectFactory(BuilderOptions.DeployForm(12128), @if), new ProjectFactory(BuilderOptions.DeployForm(12132), @as), new ProjectFactory(BuilderOptions.DeployForm(12136), me), new ProjectFactory(BuilderOptions.DeployForm(12140), @is), new ProjectFactory(BuilderOptions.DeployForm(12144), ma), new ProjectFactory(BuilderOptions.DeployForm(12148), mb), new ProjectFactory(BuilderOptions.DeployForm(12152), mc), new ProjectFactory(BuilderOptions.DeployForm(12156), md));
            } catch (System.Exception mf) {
                throw ConfigSet.DeployForm(PluginTree.DeployForm(13564), mf);
            }
        }
        /// <summary>
        /// These getters hand back the stored ProjectFactory instances themselves, not copies.
        /// </summary>
        internal ProjectFactory get_DeployForm() {
            return this.fontList;
        }
        internal ProjectFactory get_ReduceOutline() {
            return this.windowSet;
        }
        internal ProjectFactory get_ExtractTemplate() {
            return this.parentUserData;
        }
        internal ProjectFactory get_ToggleToolbar() {
            return this.nextUri;
        }
        internal ProjectFactory get_GenerateDevice() {
            return this.session;
        }
        internal ProjectFactory get_DetachDeployment() {
            return this.nameHandle;
        }
    }
}
