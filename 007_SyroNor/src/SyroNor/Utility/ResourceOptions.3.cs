using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SyroNor.Utility
{
    internal partial class ResourceOptions
    {
        /// <summary>
        /// This works in two passes. The first pass sets each present field's bit in aj and adds
        /// its size to totalLength. The second pass allocates the result once and writes the fields
        /// in a fixed order. Every size added in the first pass must match exactly what the second
        /// pass writes. Otherwise the offsets drift, or a write runs past the end of the array.
        /// Calling this also changes aj, because bits are set or cleared as a side effect.
        /// </summary>
        internal byte[] ToBytes()
        {
            byte[] nameBlock = FileResolver.timerInitialized;
            int totalLength = WindowSettings.GenerateCondition(7272);
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7276)) != (SymbolEditor)WindowSettings.GenerateCondition(7280))
            {
                aj |= (SymbolEditor)WindowSettings.GenerateCondition(7284);
                totalLength += WindowSettings.GenerateCondition(7288);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7292)) != (SymbolEditor)WindowSettings.GenerateCondition(7296) &&
                (aj & (SymbolEditor)WindowSettings.GenerateCondition(7300)) == (SymbolEditor)WindowSettings.GenerateCondition(7304))
            {
                // The caller's flags are saved here because the recursive ToBytes below reads and
                // changes aj. If the save and restore were removed, the outer block would be
                // written with the inner call's flags.
                SymbolEditor savedFlags = aj;
                aj &= (SymbolEditor)WindowSettings.GenerateCondition(7308);
                aj &= (SymbolEditor)WindowSettings.GenerateCondition(7312);
                aj |= (SymbolEditor)WindowSettings.GenerateCondition(7316);
                if (ai == null)
                {
                    // This recursive call runs while aj holds the temporarily adjusted flags, so
                    // the nested block is built from a different flag set than the outer one. aj
                    // must be put back right after this call. The ai == null check means the
                    // nested block is built once and then cached in ai; later calls reuse it
                    // without rebuilding.
                    byte[] innerData = ToBytes();
                    ai = ProcessSite.ls(ah, innerData);
                }
                // The saved flags are restored rather than just re-setting a bit. This undoes both
                // the temporary masking above and any bits the nested call set. The restored value
                // also gains one more bit.
                aj = savedFlags | (SymbolEditor)WindowSettings.GenerateCondition(7320);
                totalLength += (int)BuilderSerializer.GenerateCondition(ai);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7324)) != (SymbolEditor)WindowSettings.GenerateCondition(7328))
            {
                aj |= (SymbolEditor)WindowSettings.GenerateCondition(7332);
                totalLength += WindowSettings.GenerateCondition(7336);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7340)) != (SymbolEditor)WindowSettings.GenerateCondition(7344))
            {
                aj |= (SymbolEditor)WindowSettings.GenerateCondition(7348);
                totalLength += WindowSettings.GenerateCondition(7352);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7356)) != (SymbolEditor)WindowSettings.GenerateCondition(7360))
            {
                aj |= (SymbolEditor)WindowSettings.GenerateCondition(7364);
                totalLength += (int)BuilderSerializer.GenerateCondition(ay) + WindowSettings.GenerateCondition(7368);
            }
            byte[] nameBytes;
            byte[] nameLengthBytes;
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7372)) != (SymbolEditor)WindowSettings.GenerateCondition(7376))
            {
                aj |= (SymbolEditor)WindowSettings.GenerateCondition(7380);
                nameBytes = DatabaseService.GenerateCondition(ConfigSettings.GenerateCondition(), ax);
                // The name length is stored as a ushort, so names longer than 65535 encoded bytes
                // lose their high length bits. The block itself still holds every byte.
                nameLengthBytes = BitmapProvider.GenerateCondition((ushort)(int)BuilderSerializer.GenerateCondition(nameBytes));
                // The name block is sized as the encoded bytes plus room for the length prefix. It
                // is then filled as prefix first and text after, at fixed offsets.
                nameBlock = TemplateDesigner.GenerateCondition((int)BuilderSerializer.GenerateCondition(nameBytes) + WindowSettings.GenerateCondition(7384));
                BuilderOptions.GenerateCondition(nameLengthBytes, nameBlock, WindowSettings.GenerateCondition(7388));
                BuilderOptions.GenerateCondition(nameBytes, nameBlock, WindowSettings.GenerateCondition(7392));
                totalLength += (int)BuilderSerializer.GenerateCondition(nameBlock);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7396)) != (SymbolEditor)WindowSettings.GenerateCondition(7400))
            {
                aj |= (SymbolEditor)WindowSettings.GenerateCondition(7404);
                totalLength += WindowSettings.GenerateCondition(7408);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7412)) != (SymbolEditor)WindowSettings.GenerateCondition(7416))
            {
                aj |= (SymbolEditor)WindowSettings.GenerateCondition(7420);
                totalLength += WindowSettings.GenerateCondition(7424);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7428)) != (SymbolEditor)WindowSettings.GenerateCondition(7432))
            {
                aj |= (SymbolEditor)WindowSettings.GenerateCondition(7436);
                totalLength += WindowSettings.GenerateCondition(7440);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7444)) != (SymbolEditor)WindowSettings.GenerateCondition(7448))
            {
                aj |= (SymbolEditor)WindowSettings.GenerateCondition(7452);
                totalLength += WindowSettings.GenerateCondition(7456);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7460)) != (SymbolEditor)WindowSettings.GenerateCondition(7464))
            {
                aj |= (SymbolEditor)WindowSettings.GenerateCondition(7468);
                totalLength += WindowSettings.GenerateCondition(7472);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7476)) != (SymbolEditor)WindowSettings.GenerateCondition(7480))
            {
                aj |= (SymbolEditor)WindowSettings.GenerateCondition(7484);
                totalLength += WindowSettings.GenerateCondition(7488);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7492)) != (SymbolEditor)WindowSettings.GenerateCondition(7496))
            {
                aj |= (SymbolEditor)WindowSettings.GenerateCondition(7500);
                totalLength += WindowSettings.GenerateCondition(7504);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7508)) != (SymbolEditor)WindowSettings.GenerateCondition(7512))
            {
                aj |= (SymbolEditor)WindowSettings.GenerateCondition(7516);
                totalLength += WindowSettings.GenerateCondition(7520);
            }
            // The empty default means a block whose flag is clear contributes no bytes if it is
            // copied.
            byte[] assemblyBlock = FileResolver.timerInitialized;
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7524)) != (SymbolEditor)WindowSettings.GenerateCondition(7528))
            {
                aj |= (SymbolEditor)WindowSettings.GenerateCondition(7532);
                MemoryStream stream;
                BinaryWriter writer;
                byte[] keyBytes;
                // bq is rebuilt on every call from the current br. Each bit decides whether one
                // assembly-identity field is written below.
                bq = (OptionsSerializer)WindowSettings.GenerateCondition(7536);
                if (br != null)
                {
                    if (!ContextEditor.lh(GroupSite.GenerateCondition(br)))
                    {
                        bq |= (OptionsSerializer)WindowSettings.GenerateCondition(7540);
                    }
                    // Each version part is written only when it falls within the range checked
                    // here. A part outside the range leaves its bit clear and is omitted.
                    if (ActivatorDictionary.GenerateCondition(PartitionSerializer.GenerateCondition(br)) < WindowSettings.GenerateCondition(7544))
                    {
                        if (ActivatorDictionary.GenerateCondition(PartitionSerializer.GenerateCondition(br)) >= WindowSettings.GenerateCondition(7548))
                        {
                            bq |= (OptionsSerializer)WindowSettings.GenerateCondition(7552);
                        }
                    }
                    if (DeploymentSettings.GenerateCondition(PartitionSerializer.GenerateCondition(br)) < WindowSettings.GenerateCondition(7556))
                    {
                        if (DeploymentSettings.GenerateCondition(PartitionSerializer.GenerateCondition(br)) >= WindowSettings.GenerateCondition(7560))
                        {
                            bq |= (OptionsSerializer)WindowSettings.GenerateCondition(7564);
                        }
                    }
                    if (SelectionFactory.GenerateCondition(PartitionSerializer.GenerateCondition(br)) < WindowSettings.GenerateCondition(7568))
                    {
                        if (SelectionFactory.GenerateCondition(PartitionSerializer.GenerateCondition(br)) >= WindowSettings.GenerateCondition(7572))
                        {
                            bq |= (OptionsSerializer)WindowSettings.GenerateCondition(7576);
                        }
                    }
                    if (FileTable.GenerateCondition(PartitionSerializer.GenerateCondition(br)) < WindowSettings.GenerateCondition(7580))
                    {
                        if (FileTable.GenerateCondition(PartitionSerializer.GenerateCondition(br)) >= WindowSettings.GenerateCondition(7584))
                        {
                            bq |= (OptionsSerializer)WindowSettings.GenerateCondition(7588);
                        }
                    }
                    // The key field's bit is set only when the key array from br passes this
                    // check.
                    if (!ContextEditor.GenerateCondition((Array)ConnectionInvoker.GenerateCondition(br)))
                    {
                        bq |= (OptionsSerializer)WindowSettings.GenerateCondition(7592);
                    }
                }
                stream = MemoryLayout.GenerateCondition();
                writer = SelectionInvoker.GenerateCondition(stream, ConfigSettings.GenerateCondition());
                MethodContext.GenerateCondition(writer, (byte)bq);
                if (((int)bq & WindowSettings.GenerateCondition(7596)) != 0)
                {
                    AssemblyList.GenerateCondition(writer, GroupSite.GenerateCondition(br));
                }
                if (((int)bq & WindowSettings.GenerateCondition(7600)) != 0)
                {
                    MenuItemTable.GenerateCondition(writer, ActivatorDictionary.GenerateCondition(PartitionSerializer.GenerateCondition(br)));
                }
                if (((int)bq & WindowSettings.GenerateCondition(7604)) != 0)
                {
                    MenuItemTable.GenerateCondition(writer, DeploymentSettings.GenerateCondition(PartitionSerializer.GenerateCondition(br)));
                }
                if (((int)bq & WindowSettings.GenerateCondition(7608)) != 0)
                {
                    MenuItemTable.GenerateCondition(writer, SelectionFactory.GenerateCondition(PartitionSerializer.GenerateCondition(br)));
                }
                if (((int)bq & WindowSettings.GenerateCondition(7612)) != 0)
                {
                    MenuItemTable.GenerateCondition(writer, FileTable.GenerateCondition(PartitionSerializer.GenerateCondition(br)));
                }
                if (((int)bq & WindowSettings.GenerateCondition(7616)) != 0)
                {
                    keyBytes = ConnectionInvoker.GenerateCondition(br);
                    // A null key is replaced by a freshly allocated array, so the writer never
                    // receives null.
                    if (keyBytes == null)
                    {
                        keyBytes = TemplateDesigner.GenerateCondition(WindowSettings.GenerateCondition(7620));
                    }
                    FileStack.GenerateCondition(writer, keyBytes);
                }
                // The buffer is taken before the writer is closed. The block length is added to
                // totalLength here so the second pass can copy it unchanged.
                assemblyBlock = LineStream.GenerateCondition(stream);
                totalLength += (int)BuilderSerializer.GenerateCondition(assemblyBlock);
                MethodProvider.GenerateCondition(writer);
            }
            byte[] handlerBlock = FileResolver.timerInitialized;
            byte[] handlerBytes, handlerLengthBytes;
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7624)) != (SymbolEditor)WindowSettings.GenerateCondition(7628))
            {
                aj |= (SymbolEditor)WindowSettings.GenerateCondition(7632);
                handlerBytes = DatabaseService.GenerateCondition(ConfigSettings.GenerateCondition(), handlerID);
                // The same ushort length prefix applies here. An oversized handler ID is counted
                // and written in full, but its stored length wraps.
                handlerLengthBytes = BitmapProvider.GenerateCondition((ushort)(int)BuilderSerializer.GenerateCondition(handlerBytes));
                handlerBlock = TemplateDesigner.GenerateCondition((int)BuilderSerializer.GenerateCondition(handlerBytes) + WindowSettings.GenerateCondition(7636));
                BuilderOptions.GenerateCondition(handlerLengthBytes, handlerBlock, WindowSettings.GenerateCondition(7640));
                BuilderOptions.GenerateCondition(handlerBytes, handlerBlock, WindowSettings.GenerateCondition(7644));
                totalLength += (int)BuilderSerializer.GenerateCondition(handlerBlock);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7648)) != (SymbolEditor)WindowSettings.GenerateCondition(7652))
            {
                aj |= (SymbolEditor)WindowSettings.GenerateCondition(7656);
                totalLength += (int)BuilderSerializer.GenerateCondition(ar) + WindowSettings.GenerateCondition(7660);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7664)) != (SymbolEditor)WindowSettings.GenerateCondition(7668))
            {
                aj |= (SymbolEditor)WindowSettings.GenerateCondition(7672);
                totalLength += WindowSettings.GenerateCondition(7676);
            }
            byte[] textBlock = FileResolver.timerInitialized;
            byte[] textBytes, textLengthBytes;
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7680)) != (SymbolEditor)WindowSettings.GenerateCondition(7684))
            {
                aj |= (SymbolEditor)WindowSettings.GenerateCondition(7688);
                textBytes = DatabaseService.GenerateCondition(ConfigSettings.GenerateCondition(), bp);
                // The same ushort length-prefix layout is used for the text block.
                textLengthBytes = BitmapProvider.GenerateCondition((ushort)(int)BuilderSerializer.GenerateCondition(textBytes));
                textBlock = TemplateDesigner.GenerateCondition((int)BuilderSerializer.GenerateCondition(textBytes) + WindowSettings.GenerateCondition(7692));
                BuilderOptions.GenerateCondition(textLengthBytes, textBlock, WindowSettings.GenerateCondition(7696));
                BuilderOptions.GenerateCondition(textBytes, textBlock, WindowSettings.GenerateCondition(7700));
                totalLength += (int)BuilderSerializer.GenerateCondition(textBlock);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7704)) != (SymbolEditor)WindowSettings.GenerateCondition(7708))
            {
                aj |= (SymbolEditor)WindowSettings.GenerateCondition(7712);
                totalLength += WindowSettings.GenerateCondition(7716);
            }
            // A zero ak clears its flag bit so that no byte is reserved for it. A non-zero value
            // sets the bit and reserves space.
            if (ak != 0) 
            {
                aj |= (SymbolEditor)WindowSettings.GenerateCondition(7720);
                totalLength += WindowSettings.GenerateCondition(7724);
            }
            else
            {
                aj &= (SymbolEditor)WindowSettings.GenerateCondition(7728);
            }
            if (al != 0) 
            {
                aj |= (SymbolEditor)WindowSettings.GenerateCondition(7732);
                totalLength += WindowSettings.GenerateCondition(7736);
            }
            else
            {
                aj &= (SymbolEditor)WindowSettings.GenerateCondition(7740);
            }
            // These sizes depend on bits inside al, not on aj. They must use the same tests as the
            // writes near the end of the method.
            if ((al & (TreeNodeSite)WindowSettings.GenerateCondition(7744)) != 0) 
            {
                totalLength += WindowSettings.GenerateCondition(7748);
            }
            if ((al & (TreeNodeSite)WindowSettings.GenerateCondition(7752)) != 0) 
            {
                totalLength += (int)BuilderSerializer.GenerateCondition(cj) + WindowSettings.GenerateCondition(7756);
            }
            // The array is sized from the first pass alone. Every block written below must already
            // have been counted in totalLength.
            byte[] result = TemplateDesigner.GenerateCondition(totalLength);
            int offset = WindowSettings.GenerateCondition(7760);
            // The flag word is written first, and only after every bit set or cleared above is
            // final. A reader would use these bits to know which fields follow.
            byte[] chunk = ConfigStream.GenerateCondition((uint)aj);
            BuilderOptions.GenerateCondition(chunk, result, offset);
            offset += WindowSettings.GenerateCondition(7764);
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7768)) != (SymbolEditor)WindowSettings.GenerateCondition(7772))
            {
                chunk = ReferenceTree.GenerateCondition((int)at);
                BuilderOptions.GenerateCondition(chunk, result, offset);
                offset += WindowSettings.GenerateCondition(7776);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7780)) != (SymbolEditor)WindowSettings.GenerateCondition(7784))
            {
                chunk = PathList.GenerateCondition(ConfigDesigner.GenerateCondition(ref au));
                BuilderOptions.GenerateCondition(chunk, result, offset);
                offset += WindowSettings.GenerateCondition(7788);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7792)) != (SymbolEditor)WindowSettings.GenerateCondition(7796))
            {
                chunk = PathList.GenerateCondition(ConfigDesigner.GenerateCondition(ref av));
                BuilderOptions.GenerateCondition(chunk, result, offset);
                offset += WindowSettings.GenerateCondition(7800);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7804)) != (SymbolEditor)WindowSettings.GenerateCondition(7808))
            {
                // The length is written as a short before the raw bytes. Lengths above
                // short.MaxValue wrap when read back, even though every byte is still written.
                chunk = DockingPane.GenerateCondition((short)(int)BuilderSerializer.GenerateCondition(ay));
                BuilderOptions.GenerateCondition(chunk, result, offset);
                offset += WindowSettings.GenerateCondition(7812);
                BuilderOptions.GenerateCondition(ay, result, offset);
                offset += (int)BuilderSerializer.GenerateCondition(ay);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7816)) != (SymbolEditor)WindowSettings.GenerateCondition(7820))
            {
                chunk = DockingPane.GenerateCondition(childManager);
                BuilderOptions.GenerateCondition(chunk, result, offset);
                offset += WindowSettings.GenerateCondition(7824);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7828)) != (SymbolEditor)WindowSettings.GenerateCondition(7832))
            {
                chunk = DockingPane.GenerateCondition(nameLength);
                BuilderOptions.GenerateCondition(chunk, result, offset);
                offset += WindowSettings.GenerateCondition(7836);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7840)) != (SymbolEditor)WindowSettings.GenerateCondition(7844))
            {
                chunk = DockingPane.GenerateCondition(rootData);
                BuilderOptions.GenerateCondition(chunk, result, offset);
                offset += WindowSettings.GenerateCondition(7848);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7852)) != (SymbolEditor)WindowSettings.GenerateCondition(7856))
            {
                chunk = DockingPane.GenerateCondition(filterToken);
                BuilderOptions.GenerateCondition(chunk, result, offset);
                offset += WindowSettings.GenerateCondition(7860);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7864)) != (SymbolEditor)WindowSettings.GenerateCondition(7868))
            {
                result[offset] = (byte)ap;
                offset += WindowSettings.GenerateCondition(7872);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7876)) != (SymbolEditor)WindowSettings.GenerateCondition(7880))
            {
                chunk = DockingPane.GenerateCondition(aq);
                BuilderOptions.GenerateCondition(chunk, result, offset);
                offset += WindowSettings.GenerateCondition(7884);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7888)) != (SymbolEditor)WindowSettings.GenerateCondition(7892))
            {
                chunk = DockingPane.GenerateCondition(parentLog);
                BuilderOptions.GenerateCondition(chunk, result, offset);
                offset += WindowSettings.GenerateCondition(7896);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7900)) != (SymbolEditor)WindowSettings.GenerateCondition(7904))
            {
                chunk = DockingPane.GenerateCondition(ao);
                BuilderOptions.GenerateCondition(chunk, result, offset);
                offset += WindowSettings.GenerateCondition(7908);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7912)) != (SymbolEditor)WindowSettings.GenerateCondition(7916))
            {
                BuilderOptions.GenerateCondition(nameBlock, result, offset);
                offset += (int)BuilderSerializer.GenerateCondition(nameBlock);
            }
            // The extra ai != null check covers the case where the flag is set but no nested block
            // exists. In that case nothing is written here. An empty ai is also skipped when its
            // length does not pass the size check.
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7920)) != (SymbolEditor)WindowSettings.GenerateCondition(7924) && ai != null)
            {
                if ((int)BuilderSerializer.GenerateCondition(ai) > WindowSettings.GenerateCondition(7928))
                {
                    BuilderOptions.GenerateCondition(ai, result, offset);
                    offset += (int)BuilderSerializer.GenerateCondition(ai);
                }
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7932)) != (SymbolEditor)WindowSettings.GenerateCondition(7936))
            {
                BuilderOptions.GenerateCondition(assemblyBlock, result, offset);
                offset += (int)BuilderSerializer.GenerateCondition(assemblyBlock);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7940)) != (SymbolEditor)WindowSettings.GenerateCondition(7944))
            {
                BuilderOptions.GenerateCondition(handlerBlock, result, offset);
                offset += (int)BuilderSerializer.GenerateCondition(handlerBlock);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7948)) != (SymbolEditor)WindowSettings.GenerateCondition(7952))
            {
                // The length of ar is stored in a single byte. Beyond 255 bytes the prefix wraps,
                // but ar is still copied in full.
                result[offset] = (byte)(int)BuilderSerializer.GenerateCondition(ar);
                offset += WindowSettings.GenerateCondition(7956);
                BuilderOptions.GenerateCondition(ar, result, offset);
                offset += (int)BuilderSerializer.GenerateCondition(ar);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7960)) != (SymbolEditor)WindowSettings.GenerateCondition(7964))
            {
                chunk = PathList.GenerateCondition(SelectionConverter.GenerateCondition(ref aw));
                BuilderOptions.GenerateCondition(chunk, result, offset);
                offset += WindowSettings.GenerateCondition(7968);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7972)) != (SymbolEditor)WindowSettings.GenerateCondition(7976))
            {
                BuilderOptions.GenerateCondition(textBlock, result, offset);
                offset += (int)BuilderSerializer.GenerateCondition(textBlock);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7980)) != (SymbolEditor)WindowSettings.GenerateCondition(7984))
            {
                chunk = ReferenceTree.GenerateCondition(bz);
                BuilderOptions.GenerateCondition(chunk, result, offset);
                offset += WindowSettings.GenerateCondition(7988);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(7992)) != (SymbolEditor)WindowSettings.GenerateCondition(7996))
            {
                result[offset] = (byte)ak;
                offset += WindowSettings.GenerateCondition(8000);
            }
            if ((aj & (SymbolEditor)WindowSettings.GenerateCondition(8004)) != (SymbolEditor)WindowSettings.GenerateCondition(8008))
            {
                result[offset] = (byte)al;
                offset += WindowSettings.GenerateCondition(8012);
            }
            // This is tested on al and matches the size added earlier for the same al bit.
            if ((al & (TreeNodeSite)WindowSettings.GenerateCondition(8016)) != 0) 
            {
                chunk = PathList.GenerateCondition(ConfigDesigner.GenerateCondition(ref cd));
                BuilderOptions.GenerateCondition(chunk, result, offset);
                offset += WindowSettings.GenerateCondition(8020);
            }
            if ((al & (TreeNodeSite)WindowSettings.GenerateCondition(8024)) != 0) 
            {
                // The length of cj is stored as a short ahead of its bytes, matching the size
                // counted for it earlier.
                chunk = DockingPane.GenerateCondition((short)(int)BuilderSerializer.GenerateCondition(cj));
                BuilderOptions.GenerateCondition(chunk, result, offset);
                offset += WindowSettings.GenerateCondition(8028);
                BuilderOptions.GenerateCondition(cj, result, offset);
                offset += (int)BuilderSerializer.GenerateCondition(cj);
            }
            return result;
        }
        [ComVisible(false)]
        public AssemblyName a_ 
        {
            // The value returned is the field br itself, not a copy.
            get
            {
                bool e = UpdateToolbar();
                return br;
            }
            set
            {
                // Changes are allowed only while an is true. Otherwise this throws before any
                // state is touched.
                if (!an)
                {
                    throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
                }
                br = value;
                // Assigning null clears the flag bit, so the identity block is left out of later
                // ToBytes output.
                if (value == null)
                {
                    aj &= (SymbolEditor)WindowSettings.GenerateCondition(8032);
                    return;
                }
                aj |= (SymbolEditor)WindowSettings.GenerateCondition(8036);
            }
        }
        [ComVisible(false)]
        public bool ProcessImage 
        {
            get 
            {
                bool e = UpdateToolbar();
                return ((aj & (SymbolEditor)WindowSettings.GenerateCondition(8040)) == (SymbolEditor)WindowSettings.GenerateCondition(8044) ? 1 : 0) == WindowSettings.GenerateCondition(8048);
            }
        }
        [ComVisible(false)]
        public bool LoadDrive 
        {
            get 
            {
                bool e = UpdateToolbar();
                return ((aj & (SymbolEditor)WindowSettings.GenerateCondition(8052)) == (SymbolEditor)WindowSettings.GenerateCondition(8056) ? 1 : 0) == WindowSettings.GenerateCondition(8060);
            }
            set 
            {
                // This has the same lock rule as the other setters: when an is false, it throws
                // before the flag changes.
                if (!an) 
                {
                    throw PartitionTree.GenerateCondition(TextFileDictionary.GenerateCondition(7256));
                }
                if (!value) 
                {
                    aj &= (SymbolEditor)WindowSettings.GenerateCondition(8064);
                    return;
                }
                aj |= (SymbolEditor)WindowSettings.GenerateCondition(8068);
            }
        }
		public System.Reflection.Assembly get_ViewPage()
        {
            return bs;
        }
		public void set_ViewPage(System.Reflection.Assembly e)
        {
            bs = e;
        }
        [ComVisible(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void ViewPage(ResourceOptions e) 
        {
            // This copies everything InsertTemplate copies, and also am.
            InsertTemplate (e);
            am = e.am;
        }
        [MethodImpl(MethodImplOptions.PreserveSig)]
        public virtual void InsertTemplate(ResourceOptions e) 
        {
            // The plain fields are copied first. The linked objects that follow are then
            // re-pointed at this instance.
            FindSolution(e);
            ag = e.ag;
            bj = e.bj;
            // The shared child objects now point back to this instance, so they no longer refer to
            // e.
            if (bj != null) 
            {
                bj.di = this;
            }
            bk = e.bk;
            if (bk != null) 
            {
                bk.timerInitialized = this;
            }
            bi = e.bi;
            // This must run last, because it takes ownership away from e.
            BuildClient(e);
        }
        private void BuildClient (ResourceOptions e)
        {
            // This is a move, not a copy. Each value is taken and the source field in e is reset.
            // After the call, e no longer holds these values, and calling it twice leaves both
            // instances without them.
            bh = e.bh;
            e.bh = XmlFileStack.timerInitialized;
            be = e.be;
            e.be = TreeNodeStream.timerInitialized;
            bg = e.bg;
            e.bg = TreeNodeStream.timerInitialized;
            ca = e.ca;
            cb = e.cb;
            e.ca = DomainToken.timerInitialized;
            e.cb = FunctionCollection.timerInitialized;
        }
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)] 
        public void FindSolution (ResourceOptions e) 
        {
            aj = e.aj;
            ak = e.ak;
            al = e.al;
            at = e.at;
            // ar goes through a helper rather than plain assignment, unlike the other fields
            // copied here.
            ar = ContextEditor.DetachAddin(e.ar);
            au = e.au;
            av = e.av;
            ay = e.ay;
            cj = e.cj;
            childManager = e.childManager;
            ax = e.ax;
            // ai is shared rather than rebuilt. Both instances then reuse the same cached nested
            // block in ToBytes.
            ai = e.ai;
            nameLength = e.nameLength;
            rootData = e.rootData;
            filterToken = e.filterToken;
            ap = e.ap;
            aq = e.aq;
            parentLog = e.parentLog;
            ao = e.ao;
            handlerID = e.handlerID;
            aw = e.aw;
            bz = e.bz;
            cd = e.cd;
            bp = e.bp;
            // When e.br is null, a default is stored instead of null. Otherwise br is set from a
            // value derived from e.br, not from the same reference.
            br = e.br == null ? PathSite.timerInitialized :
                DockingPaneType.GenerateCondition 
                    (DockingPaneFactory.GenerateCondition (e.br));
            GenerateCondition(WindowSettings.GenerateCondition(8072) != 0);
        }
		public CommandResolver get_ViewPageResolver()
        {
            return bt;
        }
		/// <summary>
		/// Setting a resolver also resets bi and am and runs the follow-up calls. This is unlike
		/// the other ViewPage setter, which only stores its value.
		/// </summary>
		public void set_ViewPage(CommandResolver e)
        {
            bt = e;
            bi = (RegistryService)WindowSettings.GenerateCondition(8076);
            am = (StubOptions)WindowSettings.GenerateCondition(8080);
            GenerateCondition();
            ClientDesigner.GenerateCondition(ba);
        }
    }
}
