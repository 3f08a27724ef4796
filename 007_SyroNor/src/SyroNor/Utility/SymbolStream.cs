/*
 * Splits a byte array into blocks, runs each block through a lazily created DirectoryTable and
 * joins the outputs. The static DeployForm(byte[], byte[]) and ReduceOutline(byte[], byte[])
 * follow the same steps. Each one parses key data from x, chosen by one byte of x, and sets up a
 * fresh instance. It then walks e in steps of the input block size and collects each block's
 * output into an ArrayList, which is then joined into one array. The instance methods only forward
 * to fontList, so the setup call has to come before them.
 */
using System.Collections;

namespace SyroNor.Utility {
    internal class SymbolStream {
        private DirectoryTable fontList;

        public SymbolStream(){

        }

        internal string get_DeployForm() {
            return PluginTree.DeployForm(13591);
        }

        /// <summary>
        /// A repeat call reuses the existing DirectoryTable and just resets its mode and key.
        /// </summary>
        internal void DeployForm(bool e, PcitureEventArgs x) {
            if (this.fontList == null) {
                this.fontList = new DirectoryTable();
            }
            this.fontList.DeployForm(e, x);
        }

        internal int DeployForm() {
            return this.fontList.DeployForm();
        }

        internal int ReduceOutline() {
            return this.fontList.ReduceOutline();
        }

        /// <summary>
        /// This entry point throws when setup has not run, while DeployForm() and ReduceOutline()
        /// go straight to fontList.
        /// </summary>
        internal byte[] DeployForm(byte[] e, int x, int y) {
            if (this.fontList == null) {
                throw ImageAttribute.DeployForm(PluginTree.DeployForm(13598));
            }
            // Each block takes the full path: the bytes become a value, the key computation runs
            // on it, and the result becomes bytes padded to the output size.
            return this.fontList.ReduceOutline(this.fontList.DeployForm(this.fontList.DeployForm(e, x, y)));
        }

        /// <summary>
        /// Has nothing to do with the block processing: it feeds a DriveStream into a PageTree and
        /// returns the ProcessProvider it produces.
        /// </summary>
        internal static ProcessProvider DeployForm(int e) {
            PageTree page = new PageTree();
            page.DeployForm(new DriveStream(EmulatorProvider.DeployForm(), e));
            ProcessProvider config = page.DeployForm();
            return config;
        }

        internal static byte[] DeployForm(byte[] e, byte[] x) {
            SymbolStream encoder = new SymbolStream();
            PcitureEventArgs info;
            // The byte read from x picks the parser: zero selects AspectEventArgs.DeployForm, and
            // any other value selects the XmlFileLayout parser.
            if (x[BuilderOptions.DeployForm(12164)] == 0) {
                info = AspectEventArgs.DeployForm(x);
            }
            else {
                info = XmlFileLayout.DeployForm(x);
            }
            encoder.DeployForm(BuilderOptions.DeployForm(12168) != 0, info);
            int num = encoder.DeployForm();
            ArrayList arrayList = PartitionDictionary.DeployForm();
            int index4 = BuilderOptions.DeployForm(12172);
            while (index4 < (int) NodeInvoker.DeployForm(e)) {
                // The chunk length is worked out from the block size and the bytes left after
                // index4, while index4 itself always moves forward by a full block size.
                int length2 = DomainFactory.DeployForm(num, (int) NodeInvoker.DeployForm(e) - index4);
                MenuItemEventArgs.DeployForm(arrayList, encoder.DeployForm(e, index4, length2));
                index4 += num;
            }
            return AspectInfo.DeployForm(MemoryLayout.DeployForm(arrayList, ComponentToken.DeployForm(ActivatorLayout.DeployForm())));
        }

        /// <summary>
        /// It differs from DeployForm(byte[], byte[]) only in the BuilderOptions values read for
        /// the selector offset, the mode flag and the start index.
        /// </summary>
        internal static byte[] ReduceOutline(byte[] e, byte[] x) {
            SymbolStream encoder = new SymbolStream();
            PcitureEventArgs info;
            if (x[BuilderOptions.DeployForm(12176)] == 0) {
                info = AspectEventArgs.DeployForm(x);
            }
            else {
                info = XmlFileLayout.DeployForm(x);
            }
            encoder.DeployForm(BuilderOptions.DeployForm(12180) != 0, info);
            int num = encoder.DeployForm();
            ArrayList arrayList = PartitionDictionary.DeployForm();
            int index4 = BuilderOptions.DeployForm(12184);
            while (index4 < (int) NodeInvoker.DeployForm(e)) {
                int length2 = DomainFactory.DeployForm(num, (int) NodeInvoker.DeployForm(e) - index4);
                MenuItemEventArgs.DeployForm(arrayList, encoder.DeployForm(e, index4, length2));
                index4 += num;
            }
            return AspectInfo.DeployForm(MemoryLayout.DeployForm(arrayList, ComponentToken.DeployForm(ActivatorLayout.DeployForm())));
        }
    }
}
