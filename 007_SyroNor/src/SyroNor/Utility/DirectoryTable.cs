/*
 * Turns byte blocks into numbers, runs them through a key and turns the results back into bytes.
 * DeployForm(bool, PcitureEventArgs) must be called first, because it sets fontList, encrypting
 * and bitLength, which every other member reads. After that a block goes through
 * DeployForm(byte[], int, int) into a ProjectFactory, then through DeployForm(ProjectFactory) with
 * the key, and ReduceOutline(ProjectFactory) turns the result back into bytes. DeployForm() gives
 * the size of an input block and ReduceOutline() the size of an output block, and both depend on
 * the mode flag.
 */
namespace SyroNor.Utility {
    internal class DirectoryTable {
        private AspectEventArgs fontList;
        private bool encrypting;
        private int bitLength;

        public DirectoryTable(){

        }

        internal void DeployForm(bool encrypt, PcitureEventArgs key) {
            this.fontList = BitmapDictionary.DeployForm(key);
            this.encrypting = encrypt;
            // bitLength is read from the same fontList.get_DeployForm() value that the public-key
            // branch of DeployForm(ProjectFactory) passes as its second argument.
            this.bitLength = this.fontList.get_DeployForm().get_ReduceOutline();
        }

        /// <summary>
        /// Gives the input block size: the same bitLength is adjusted and divided in opposite
        /// directions for the two modes, and SymbolStream uses this size to split its input.
        /// </summary>
        internal int DeployForm() {
            if (this.encrypting) {
                return (this.bitLength - BuilderOptions.DeployForm(12188)) / BuilderOptions.DeployForm(12192);
            }
            return (this.bitLength + BuilderOptions.DeployForm(12196)) / BuilderOptions.DeployForm(12200);
        }

        /// <summary>
        /// Gives the output block size, which ReduceOutline(ProjectFactory) uses when encrypting to
        /// widen short results.
        /// </summary>
        internal int ReduceOutline() {
            if (this.encrypting) {
                return (this.bitLength + BuilderOptions.DeployForm(12204)) / BuilderOptions.DeployForm(12208);
            }
            return (this.bitLength - BuilderOptions.DeployForm(12212)) / BuilderOptions.DeployForm(12216);
        }

        internal ProjectFactory DeployForm(byte[] input, int offset, int length) {
            byte[] dst;
            // A copy is made only when the block is not the whole array; a full array is used as
            // it is, with no copy.
            if (offset != 0 || length != (int) NodeInvoker.DeployForm(input)) {
                dst = ProcessLoader.DeployForm(length);
                AssemblyStack.DeployForm(input, offset, dst, BuilderOptions.DeployForm(12232), length);
            }
            else {
                dst = input;
            }
            ProjectFactory iv = new ProjectFactory(BuilderOptions.DeployForm(12236), dst);
            return iv;
        }

        internal byte[] ReduceOutline(ProjectFactory value) {
            byte[] iv = value.iv();
            if (this.encrypting) {
                int num = ReduceOutline();
                // A short result is copied right-aligned into a buffer of the full output size, so
                // every encrypted block has the same length; for example, with a size of 128 and
                // 127 result bytes it starts at offset 1.
                if ((int) NodeInvoker.DeployForm(iv) < num) {
                    byte[] buffer = ProcessLoader.DeployForm(num);
                    ConditionScope.DeployForm(iv, buffer, (int) NodeInvoker.DeployForm(buffer) - (int) NodeInvoker.DeployForm(iv));
                    iv = buffer;
                }
            }
            return iv;
        }

        internal ProjectFactory DeployForm(ProjectFactory input) {
            // When OutlineLoader finds a private key, the longer branch runs; otherwise the
            // single-step branch at the end runs.
            if (OutlineLoader.DeployForm(this.fontList) != null) {
                XmlFileLayout privateKey = ViewToken.DeployForm(this.fontList);
                ProjectFactory prime1 = privateKey.get_ReduceOutline();
                ProjectFactory prime2 = privateKey.get_ExtractTemplate();
                ProjectFactory exponent1 = privateKey.get_ToggleToolbar();
                ProjectFactory exponent2 = privateKey.get_GenerateDevice();
                ProjectFactory coefficient = privateKey.get_DetachDeployment();
                // Each part reduces input against one of the two values and raises it with its own
                // paired exponent; the two parts are then joined through the coefficient.
                ProjectFactory part1 = input.DisableTemplate(prime1).ToggleToolbar(exponent1, prime1);
                ProjectFactory part2 = input.DisableTemplate(prime2).ToggleToolbar(exponent2, prime2);
                ProjectFactory difference = part1.SplitNetwork(part2);
                difference = difference.ReduceTextFile(coefficient);
                difference = difference.SaveSelection(prime1);
                ProjectFactory result = difference.ReduceTextFile(prime2);
                result = result.DeployForm(part2);
                return result;
            }
            return input.ToggleToolbar(this.fontList.get_ReduceOutline(), this.fontList.get_DeployForm());
        }
    }
}
