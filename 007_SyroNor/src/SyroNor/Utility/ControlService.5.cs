/*
 * Serializes the instance's state into one byte array and copies or moves state between instances,
 * with flag-guarded property accessors. ResolveAssembly works in two passes: the first tests each
 * field, sets the matching bit in aj and adds that field's size to a running length, building the
 * variable-length sub-blocks on the way; the second allocates a buffer of exactly that length and
 * writes aj followed by every field whose bit is set. JoinAssembly and ResolveDrive copy state
 * from another ControlService, re-point back references at this instance and clear the moved
 * fields on the source. Setters throw unless an is true.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SyroNor.Utility
{
	internal partial class ControlService
	{
		#region Serialize

		/// <summary>
		/// Both passes must agree: every field that adds to length in the first pass must advance
		/// offset by the same amount in the second, in the same relative order, or the copies into
		/// buffer overrun it or leave unwritten bytes at the end. The first pass also changes aj,
		/// so calling this mutates the instance's flags.
		/// </summary>
		internal byte[] ResolveAssembly()
		{
			// The four sub-blocks start as NodeStream.idDisposed and are replaced only when their
			// bit is set, so the second pass has a value to reference even when a block was never
			// built.
			byte[] nameBlock = NodeStream.idDisposed;
			// Seeds the running length with a fixed amount before any optional field is counted,
			// matching the bytes written for aj before the first field.
			int length = StreamLoader.ExtractActivator(7548);
			if (((int) aj & StreamLoader.ExtractActivator(7552)) != StreamLoader.ExtractActivator(7556))
			{
				aj = (VectorSet) ((int) aj | StreamLoader.ExtractActivator(7560));
				length += StreamLoader.ExtractActivator(7564);
			}
			// This branch runs only when one bit is set and another is clear. It rewrites aj
			// around a recursive call, so the nested ResolveAssembly sees the altered flags rather
			// than the caller's.
			if (((int) aj & StreamLoader.ExtractActivator(7568)) != StreamLoader.ExtractActivator(7572) && ((int) aj & StreamLoader.ExtractActivator(7576)) == StreamLoader.ExtractActivator(7580))
			{
				// Keeps the caller's flags so they can be restored after the nested call has
				// serialized under temporarily changed flags.
				VectorSet savedFlags = aj;
				aj = (VectorSet) ((int) aj & StreamLoader.ExtractActivator(7584));
				aj = (VectorSet) ((int) aj & StreamLoader.ExtractActivator(7588));
				aj = (VectorSet) ((int) aj | StreamLoader.ExtractActivator(7592));
				// The nested serialization happens only while ai is null, so a second call reuses
				// the cached ai instead of recursing again.
				if (ai == null)
				{
					byte[] innerBlock = ResolveAssembly();
					ai = StreamList.ml(ah, innerBlock);
				}
				// Restores from savedFlags, not from the temporary value, then sets one more bit;
				// the clears made for the nested call are therefore undone.
				aj = (VectorSet) ((int) savedFlags | StreamLoader.ExtractActivator(7596));
				// ai's size is counted here whenever this branch runs, but in the second pass ai
				// is written only if it is non-null and larger than a threshold.
				length += (int) DiskContext.ExtractActivator(ai);
			}
			if (((int) aj & StreamLoader.ExtractActivator(7600)) != StreamLoader.ExtractActivator(7604))
			{
				aj = (VectorSet) ((int) aj | StreamLoader.ExtractActivator(7608));
				length += StreamLoader.ExtractActivator(7612);
			}
			if (((int) aj & StreamLoader.ExtractActivator(7616)) != StreamLoader.ExtractActivator(7620))
			{
				aj = (VectorSet) ((int) aj | StreamLoader.ExtractActivator(7624));
				length += StreamLoader.ExtractActivator(7628);
			}
			if (((int) aj & StreamLoader.ExtractActivator(7632)) != StreamLoader.ExtractActivator(7636))
			{
				aj = (VectorSet) ((int) aj | StreamLoader.ExtractActivator(7640));
				// Variable field: counts ay's own size plus a fixed amount, which in the second
				// pass is the short length prefix written before ay.
				length += (int) DiskContext.ExtractActivator(ay) + StreamLoader.ExtractActivator(7644);
			}
			if (((int) aj & StreamLoader.ExtractActivator(7648)) != StreamLoader.ExtractActivator(7652))
			{
				aj = (VectorSet) ((int) aj | StreamLoader.ExtractActivator(7656));
				// Builds nameBlock as a length prefix followed by the encoded bytes of ax. The
				// prefix goes through a ushort cast, so a byte count above 65535 wraps and the
				// prefix no longer matches the data that follows it.
				byte[] nameBytes = PartitionInfo.ExtractActivator(StubFactory.ExtractActivator(), ax);
				byte[] nameLength = SelectionStream.ExtractActivator((ushort) (int) DiskContext.ExtractActivator(nameBytes));
				// Sizes nameBlock as the data size plus a fixed amount for the prefix; the two
				// copies below place the prefix and the data at the given offsets inside it.
				nameBlock = ToolboxManager.ExtractActivator((int)
				DiskContext.ExtractActivator(nameBytes) + StreamLoader.ExtractActivator(7660));
				SyroNor.Utility.OptionsAttribute.ExtractActivator(nameLength, nameBlock, StreamLoader.ExtractActivator(7664));
				SyroNor.Utility.OptionsAttribute.ExtractActivator(nameBytes, nameBlock, StreamLoader.ExtractActivator(7668));
				length += (int) DiskContext.ExtractActivator(nameBlock);
			}
			if (((int) aj & StreamLoader.ExtractActivator(7672)) != StreamLoader.ExtractActivator(7676))
			{
				aj = (VectorSet) ((int) aj | StreamLoader.ExtractActivator(7680));
				length += StreamLoader.ExtractActivator(7684);
			}
			if (((int) aj & StreamLoader.ExtractActivator(7688)) != StreamLoader.ExtractActivator(7692))
			{
				aj = (VectorSet) ((int) aj | StreamLoader.ExtractActivator(7696));
				length += StreamLoader.ExtractActivator(7700);
			}
			if (((int) aj & StreamLoader.ExtractActivator(7704)) != StreamLoader.ExtractActivator(7708))
			{
				aj = (VectorSet) ((int) aj | StreamLoader.ExtractActivator(7712));
				length += StreamLoader.ExtractActivator(7716);
			}
			if (((int) aj & StreamLoader.ExtractActivator(7720)) != StreamLoader.ExtractActivator(7724))
			{
				aj = (VectorSet) ((int) aj | StreamLoader.ExtractActivator(7728));
				length += StreamLoader.ExtractActivator(7732);
			}
			if (((int) aj & StreamLoader.ExtractActivator(7736)) != StreamLoader.ExtractActivator(7740))
			{
				aj = (VectorSet) ((int) aj | StreamLoader.ExtractActivator(7744));
				length += StreamLoader.ExtractActivator(7748);
			}
			if (((int) aj & StreamLoader.ExtractActivator(7752)) != StreamLoader.ExtractActivator(7756))
			{
				aj = (VectorSet) ((int) aj | StreamLoader.ExtractActivator(7760));
				length += StreamLoader.ExtractActivator(7764);
			}
			if (((int) aj & StreamLoader.ExtractActivator(7768)) != StreamLoader.ExtractActivator(7772))
			{
				aj = (VectorSet) ((int) aj | StreamLoader.ExtractActivator(7776));
				length += StreamLoader.ExtractActivator(7780);
			}
			if (((int) aj & StreamLoader.ExtractActivator(7784)) != StreamLoader.ExtractActivator(7788))
			{
				aj = (VectorSet) ((int) aj | StreamLoader.ExtractActivator(7792));
				length += StreamLoader.ExtractActivator(7796);
			}
			// Starts empty and is filled only when its bit is set. In the second pass it is copied
			// under a separate bit test.
			byte[] assemblyBlock = NodeStream.idDisposed;
			if (((int) aj & StreamLoader.ExtractActivator(7800)) != StreamLoader.ExtractActivator(7804))
			{
				aj = (VectorSet) ((int) aj | StreamLoader.ExtractActivator(7808));
				// bv is rebuilt from a constant on every call, so bits left over from an earlier
				// serialization never leak into this one.
				bv = (PartitionEditor) StreamLoader.ExtractActivator(7812);
				if (bw != null)
				{
					// Each test below sets one bv bit. A value is marked only if it falls in a
					// half-open range, at least the lower constant and below the upper one;
					// out-of-range values are left out of the block.
					if (!ActivatorTable.ma(PaneEventArgs.ExtractActivator(bw)))
					{
						bv = (PartitionEditor) ((int) bv | StreamLoader.ExtractActivator(7816));
					}
					if (StubToken.ExtractActivator(PageCollection.ExtractActivator(bw)) < StreamLoader.ExtractActivator(7820))
					{
						if (StubToken.ExtractActivator(PageCollection.ExtractActivator(bw)) >= StreamLoader.ExtractActivator(7824))
						{
							bv = (PartitionEditor) ((int) bv | StreamLoader.ExtractActivator(7828));
						}
					}
					if (MenuStack.ExtractActivator(PageCollection.ExtractActivator(bw)) < StreamLoader.ExtractActivator(7832))
					{
						if (MenuStack.ExtractActivator(PageCollection.ExtractActivator(bw)) >= StreamLoader.ExtractActivator(7836))
						{
							bv = (PartitionEditor) ((int) bv | StreamLoader.ExtractActivator(7840));
						}
					}
					if (BookmarkConverter.ExtractActivator(PageCollection.ExtractActivator(bw)) < StreamLoader.ExtractActivator(7844))
					{
						if (BookmarkConverter.ExtractActivator(PageCollection.ExtractActivator(bw)) >= StreamLoader.ExtractActivator(7848))
						{
							bv = (PartitionEditor) ((int) bv | StreamLoader.ExtractActivator(7852));
						}
					}
					if (DriveEditor.ExtractActivator(PageCollection.ExtractActivator(bw)) < StreamLoader.ExtractActivator(7856))
					{
						if (DriveEditor.ExtractActivator(PageCollection.ExtractActivator(bw)) >= StreamLoader.ExtractActivator(7860))
						{
							bv = (PartitionEditor) ((int) bv | StreamLoader.ExtractActivator(7864));
						}
					}
					if (!ActivatorTable.ExtractActivator((Array) ResourceList.ExtractActivator(bw)))
					{
						bv = (PartitionEditor) ((int) bv | StreamLoader.ExtractActivator(7868));
					}
				}
				// The writer emits bv first, then each field in the same order its bit was tested.
				// A reader must check bits in that order to find where each value starts.
				MemoryStream stream = DockingPaneScope.ExtractActivator();
				BinaryWriter writer = ReferenceSite.ExtractActivator(stream, StubFactory.ExtractActivator());
				ToolboxTable.ExtractActivator(writer, (byte) (int) bv);
				if (((int) bv & StreamLoader.ExtractActivator(7872)) != 0)
				{
					IconInvoker.ExtractActivator(writer, PaneEventArgs.ExtractActivator(bw));
				}
				if (((int) bv & StreamLoader.ExtractActivator(7876)) != 0)
				{
					FileManager.ExtractActivator(writer, StubToken.ExtractActivator(PageCollection.ExtractActivator(bw)));
				}
				if (((int) bv & StreamLoader.ExtractActivator(7880)) != 0)
				{
					FileManager.ExtractActivator(writer, MenuStack.ExtractActivator(PageCollection.ExtractActivator(bw)));
				}
				if (((int) bv & StreamLoader.ExtractActivator(7884)) != 0)
				{
					FileManager.ExtractActivator(writer, BookmarkConverter.ExtractActivator(PageCollection.ExtractActivator(bw)));
				}
				if (((int) bv & StreamLoader.ExtractActivator(7888)) != 0)
				{
					FileManager.ExtractActivator(writer, DriveEditor.ExtractActivator(PageCollection.ExtractActivator(bw)));
				}
				if (((int) bv & StreamLoader.ExtractActivator(7892)) != 0)
				{
					byte[] keyToken = ResourceList.ExtractActivator(bw);
					// A null result from bw is replaced by a fresh array sized by a constant, so
					// the write below always has an array to write.
					if (keyToken == null)
					{
						keyToken = ToolboxManager.ExtractActivator(StreamLoader.ExtractActivator(7896));
					}
					AspectProvider.ExtractActivator(writer, keyToken);
				}
				// The stream's bytes are taken, and counted into length, before the writer goes to
				// the final call.
				assemblyBlock = ConfigDictionary.ExtractActivator(stream);
				length += (int) DiskContext.ExtractActivator(assemblyBlock);
				ComponentAttribute.ExtractActivator(writer);
			}
			byte[] syncBlock = NodeStream.idDisposed;
			if (((int) aj & StreamLoader.ExtractActivator(7900)) != StreamLoader.ExtractActivator(7904))
			{
				aj = (VectorSet) ((int) aj | StreamLoader.ExtractActivator(7908));
				// Same prefix-plus-data layout as nameBlock, built from activeSyncObject. The
				// ushort prefix limits the encoded size in the same way.
				byte[] syncBytes = PartitionInfo.ExtractActivator(
					StubFactory.ExtractActivator(), activeSyncObject);
				byte[] syncLength = SelectionStream.ExtractActivator((ushort)
					(int)DiskContext.ExtractActivator(syncBytes));
				syncBlock = ToolboxManager.ExtractActivator((
						(int) DiskContext.ExtractActivator(syncBytes) +
						StreamLoader.ExtractActivator(7912)));
				Utility.OptionsAttribute.ExtractActivator(syncLength, syncBlock, StreamLoader.ExtractActivator(7916));
				Utility.OptionsAttribute.ExtractActivator(syncBytes, syncBlock,
				                                          StreamLoader.ExtractActivator(7920));
				length += (int) DiskContext.ExtractActivator(syncBlock);
			}
			if (((int) aj & StreamLoader.ExtractActivator(7924)) != StreamLoader.ExtractActivator(7928))
			{
				aj = (VectorSet) ((int) aj | StreamLoader.ExtractActivator(7932));
				// Counts ar plus one fixed amount. In the second pass that amount is a single byte
				// holding ar's size, so sizes over 255 wrap in the byte cast.
				length += (int) DiskContext.ExtractActivator(ar) +
				      StreamLoader.ExtractActivator(7936);
			}
			if (((int) aj & StreamLoader.ExtractActivator(7940)) != StreamLoader.ExtractActivator(7944))
			{
				aj = (VectorSet) ((int) aj | StreamLoader.ExtractActivator(7948));
				length += StreamLoader.ExtractActivator(7952);
			}
			byte[] extraBlock = NodeStream.idDisposed;
			if (((int) aj & StreamLoader.ExtractActivator(7956)) != StreamLoader.ExtractActivator(7960))
			{
				aj = (VectorSet) ((int) aj | StreamLoader.ExtractActivator(7964));
				// Same prefix-plus-data layout again, built from bu.
				byte[] extraBytes = PartitionInfo.ExtractActivator(
					StubFactory.ExtractActivator(), bu);
				byte[] extraLength = SelectionStream.ExtractActivator((ushort)
					(int)DiskContext.ExtractActivator(extraBytes));
				extraBlock = ToolboxManager.ExtractActivator((
						(int) DiskContext.ExtractActivator(extraBytes) +
						StreamLoader.ExtractActivator(7968)));
				SyroNor.Utility.OptionsAttribute.ExtractActivator(extraLength, extraBlock, StreamLoader.ExtractActivator(7972));
				SyroNor.Utility.OptionsAttribute.ExtractActivator(extraBytes, extraBlock,
				                                                        StreamLoader.ExtractActivator(7976));
				length += (int) DiskContext.ExtractActivator(extraBlock);
			}
			if (((int) aj & StreamLoader.ExtractActivator(7980)) != StreamLoader.ExtractActivator(7984))
			{
				aj = (VectorSet) ((int) aj | StreamLoader.ExtractActivator(7988));
				length += StreamLoader.ExtractActivator(7992);
			}
			// ak and al both set their bit when nonzero and clear it when zero. This keeps aj
			// consistent with the current values even when a previous call had set the bit.
			if ((int) ak != 0)
			{
				aj = (VectorSet) ((int) aj | StreamLoader.ExtractActivator(7996));
				length += StreamLoader.ExtractActivator(8000);
			}
			else
			{
				aj = (VectorSet) ((int) aj & StreamLoader.ExtractActivator(8004));
			}
			if ((int) al != 0)
			{
				aj = (VectorSet) ((int) aj | StreamLoader.ExtractActivator(8008));
				length += StreamLoader.ExtractActivator(8012);
			}
			else
			{
				aj = (VectorSet) ((int) aj & StreamLoader.ExtractActivator(8016));
			}
			// From here the checks test bits of al instead of aj, so these trailing fields depend
			// only on al, which is itself written just before them.
			if (((int) al & StreamLoader.ExtractActivator(8020)) != 0)
			{
				length += StreamLoader.ExtractActivator(8024);
			}
			if (((int) al & StreamLoader.ExtractActivator(8028)) != 0)
			{
				// ct is counted as its size plus a fixed amount, matching the short length prefix
				// written before ct in the second pass.
				length += (int) DiskContext.ExtractActivator(ct) + StreamLoader.ExtractActivator(8032);
			}
			byte[] optionsBlock = NodeStream.idDisposed;
			if (((int) al & StreamLoader.ExtractActivator(8036)) != 0)
			{
				// The options block uses the same prefix-plus-data layout as the other sub-blocks,
				// and the same ushort limit applies.
				byte[] optionsBytes = PartitionInfo.ExtractActivator(StubFactory.ExtractActivator(), options);
				byte[] optionsLength = SelectionStream.ExtractActivator((ushort)
					(int)DiskContext.ExtractActivator(optionsBytes));
				optionsBlock = ToolboxManager.ExtractActivator((
						(int) DiskContext.ExtractActivator(optionsBytes) +
						StreamLoader.ExtractActivator(8040)));
				SyroNor.Utility.OptionsAttribute.ExtractActivator(optionsLength, optionsBlock, StreamLoader.ExtractActivator(8044));
				SyroNor.Utility.OptionsAttribute.ExtractActivator(optionsBytes, optionsBlock,
				                                                        StreamLoader.ExtractActivator(8048));
				length += (int) DiskContext.ExtractActivator(optionsBlock);
			}
			// Second pass: buffer is exactly the accumulated length. From here on aj is only read,
			// so every bit tested below matches what the first pass counted.
			byte[] buffer = ToolboxManager.ExtractActivator(length);
			int offset = StreamLoader.ExtractActivator(8052);
			// aj is written first as an unsigned value, so a reader learns which fields follow
			// before it reads any of them.
			byte[] bytes = Activator.ExtractActivator((uint) aj);
			SyroNor.Utility.OptionsAttribute.ExtractActivator(bytes, buffer, offset);
			offset += StreamLoader.ExtractActivator(8056);
			if (((int) aj & StreamLoader.ExtractActivator(8060)) != StreamLoader.ExtractActivator(8064))
			{
				bytes = DiskStack.ExtractActivator((int) at);
				SyroNor.Utility.OptionsAttribute.ExtractActivator(bytes, buffer, offset);
				offset += StreamLoader.ExtractActivator(8068);
			}
			if (((int) aj & StreamLoader.ExtractActivator(8072)) != StreamLoader.ExtractActivator(8076))
			{
				bytes = ResourceToken.ExtractActivator(ContextResolver.ExtractActivator(ref au));
				SyroNor.Utility.OptionsAttribute.ExtractActivator(bytes, buffer, offset);
				offset += StreamLoader.ExtractActivator(8080);
			}
			if (((int) aj & StreamLoader.ExtractActivator(8084)) != StreamLoader.ExtractActivator(8088))
			{
				bytes = ResourceToken.ExtractActivator(ContextResolver.ExtractActivator(ref av));
				SyroNor.Utility.OptionsAttribute.ExtractActivator(bytes, buffer, offset);
				offset += StreamLoader.ExtractActivator(8092);
			}
			if (((int) aj & StreamLoader.ExtractActivator(8096)) != StreamLoader.ExtractActivator(8100)
			)
			{
				// ay is stored as a short length followed by its bytes. A size above
				// short.MaxValue wraps to a negative prefix.
				bytes = NodeType.ExtractActivator((
					        short) (int)
					        DiskContext.ExtractActivator(ay));
				SyroNor.Utility.OptionsAttribute.ExtractActivator(bytes, buffer, offset);
				offset += StreamLoader.ExtractActivator(8104);
				SyroNor.Utility.OptionsAttribute.ExtractActivator(ay, buffer, offset);
				offset += (int) DiskContext.ExtractActivator(ay);
			}
			if (((int) aj & StreamLoader.ExtractActivator(8108)) != StreamLoader.ExtractActivator(8112)
			)
			{
				bytes = NodeType.ExtractActivator(userDataSet);
				SyroNor.Utility.OptionsAttribute.ExtractActivator(bytes, buffer, offset);
				offset += StreamLoader.ExtractActivator(8116);
			}
			if (((int) aj & StreamLoader.ExtractActivator(8120)) != StreamLoader.ExtractActivator(8124)
			)
			{
				bytes = NodeType.ExtractActivator(wrapperCollection);
				SyroNor.Utility.OptionsAttribute.ExtractActivator(bytes, buffer, offset);
				offset += StreamLoader.ExtractActivator(8128);
			}
			if (((int) aj & StreamLoader.ExtractActivator(8132)) != StreamLoader.ExtractActivator(8136)
			)
			{
				bytes = NodeType.ExtractActivator(namesHandle);
				SyroNor.Utility.OptionsAttribute.ExtractActivator(bytes, buffer, offset);
				offset += StreamLoader.ExtractActivator(8140);
			}
			if (((int) aj & StreamLoader.ExtractActivator(8144)) != StreamLoader.ExtractActivator(8148)
			)
			{
				bytes = NodeType.ExtractActivator(timerPosition);
				SyroNor.Utility.OptionsAttribute.ExtractActivator(bytes, buffer, offset);
				offset += StreamLoader.ExtractActivator(8152);
			}
			if (((int) aj & StreamLoader.ExtractActivator(8156)) != StreamLoader.ExtractActivator(8160))
			{
				// ap occupies a single byte, so only its low 8 bits are kept.
				buffer[offset] = (byte) ap;
				offset += StreamLoader.ExtractActivator(8164);
			}
			if (((int) aj & StreamLoader.ExtractActivator(8168)) != StreamLoader.ExtractActivator(8172))
			{
				bytes = NodeType.ExtractActivator(aq);
				SyroNor.Utility.OptionsAttribute.ExtractActivator(bytes, buffer, offset);
				offset += StreamLoader.ExtractActivator(8176);
			}
			if (((int) aj & StreamLoader.ExtractActivator(8180)) != StreamLoader.ExtractActivator(8184))
			{
				bytes = NodeType.ExtractActivator(previousCancel);
				SyroNor.Utility.OptionsAttribute.ExtractActivator(bytes, buffer, offset);
				offset += StreamLoader.ExtractActivator(8188);
			}
			if (((int) aj & StreamLoader.ExtractActivator(8192)) != StreamLoader.ExtractActivator(8196)
			)
			{
				bytes = NodeType.ExtractActivator(ao);
				SyroNor.Utility.OptionsAttribute.ExtractActivator(bytes, buffer, offset);
				offset += StreamLoader.ExtractActivator(8200);
			}
			if (((int) aj & StreamLoader.ExtractActivator(8204)) != StreamLoader.ExtractActivator(8208)
			)
			{
				SyroNor.Utility.OptionsAttribute.ExtractActivator(nameBlock, buffer, offset);
				offset += (int) DiskContext.ExtractActivator(nameBlock);
			}
			// ai is copied only when it is non-null and exceeds a threshold. The null check
			// matters because ai is cached and filled only by the earlier nested call.
			if (((int) aj & StreamLoader.ExtractActivator(8212)) != StreamLoader.ExtractActivator(8216)
			    && ai != null)
			{
				if ((int) DiskContext.ExtractActivator(ai) >
				    StreamLoader.ExtractActivator(8220))
				{
					SyroNor.Utility.OptionsAttribute.ExtractActivator(ai, buffer, offset);
					offset += (int) DiskContext.ExtractActivator(ai);
				}
			}
			if (((int) aj & StreamLoader.ExtractActivator(8224)) != StreamLoader.ExtractActivator(8228)
			)
			{
				SyroNor.Utility.OptionsAttribute.ExtractActivator(assemblyBlock, buffer, offset);
				offset += (int) DiskContext.ExtractActivator(assemblyBlock);
			}
			if (((int) aj & StreamLoader.ExtractActivator(8232)) != StreamLoader.ExtractActivator(8236)
			)
			{
				SyroNor.Utility.OptionsAttribute.ExtractActivator(syncBlock, buffer, offset);
				offset += (int) DiskContext.ExtractActivator(syncBlock);
			}
			if (((int) aj & StreamLoader.ExtractActivator(8240)) != StreamLoader.ExtractActivator(8244)
			)
			{
				// A one-byte size precedes ar's bytes. With, for example, a 300-byte ar the prefix
				// would read 44, because the cast keeps only the low 8 bits.
				buffer[offset] = (byte) (int) DiskContext.ExtractActivator(ar);
				offset += StreamLoader.ExtractActivator(8248);
				SyroNor.Utility.OptionsAttribute.ExtractActivator(ar, buffer, offset);
				offset += (int) DiskContext.ExtractActivator(ar);
			}
			if (((int) aj & StreamLoader.ExtractActivator(8252)) != StreamLoader.ExtractActivator(8256)
			)
			{
				bytes = ResourceToken.ExtractActivator(Aspect.ExtractActivator(ref aw));
				SyroNor.Utility.OptionsAttribute.ExtractActivator(bytes, buffer, offset);
				offset += StreamLoader.ExtractActivator(8260);
			}
			if (((int) aj & StreamLoader.ExtractActivator(8264)) != StreamLoader.ExtractActivator(8268)
			)
			{
				SyroNor.Utility.OptionsAttribute.ExtractActivator(extraBlock, buffer, offset);
				offset += (int) DiskContext.ExtractActivator(extraBlock);
			}
			if (((int) aj & StreamLoader.ExtractActivator(8272)) != StreamLoader.ExtractActivator(8276)
			)
			{
				bytes = DiskStack.ExtractActivator(cj);
				SyroNor.Utility.OptionsAttribute.ExtractActivator(bytes, buffer, offset);
				offset += StreamLoader.ExtractActivator(8280);
			}
			if (((int) aj & StreamLoader.ExtractActivator(8284)) != StreamLoader.ExtractActivator(8288)
			)
			{
				// ak and al are each stored in one byte. al comes last among the aj-guarded fields
				// because the al-guarded fields that follow are decoded using it.
				buffer[offset] = (byte) (int) ak;
				offset += StreamLoader.ExtractActivator(8292);
			}
			if (((int) aj & StreamLoader.ExtractActivator(8296)) != StreamLoader.ExtractActivator(8300)
			)
			{
				buffer[offset] = (byte) (int) al;
				offset += StreamLoader.ExtractActivator(8304);
			}
			// The remaining fields are guarded by al bits and written in the same order the first
			// pass counted them.
			if (((int) al & StreamLoader.ExtractActivator(8308)) != 0)
			{
				bytes = ResourceToken.ExtractActivator(ContextResolver.ExtractActivator(ref cn));
				SyroNor.Utility.OptionsAttribute.ExtractActivator(bytes, buffer, offset);
				offset += StreamLoader.ExtractActivator(8312);
			}
			if (((int) al & StreamLoader.ExtractActivator(8316)) != 0)
			{
				bytes = NodeType.ExtractActivator((short) (int)
					DiskContext.ExtractActivator(ct));
				SyroNor.Utility.OptionsAttribute.ExtractActivator(bytes, buffer, offset);
				offset += StreamLoader.ExtractActivator(8320);
				SyroNor.Utility.OptionsAttribute.ExtractActivator(ct, buffer, offset);
				offset += (int) DiskContext.ExtractActivator(ct);
			}
			if (((int) al & StreamLoader.ExtractActivator(8324)) != 0)
			{
				SyroNor.Utility.OptionsAttribute.ExtractActivator(optionsBlock, buffer, offset);
				offset += (int) DiskContext.ExtractActivator(optionsBlock);
			}
			// The returned array is new on each call. The cached ai and the flag changes in aj
			// stay on the instance.
			return buffer;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The getter calls ReduceToolbox before reading bw. The setter throws unless an is true,
		/// and it sets or clears a bit in aj to match whether the new value is null, so the
		/// serializer's bit test stays in step with bw.
		/// </summary>
		[ComVisible(false)]
		public AssemblyName a_
		{
			get
			{
				ReduceToolbox();
				return bw;
			}
			set
			{
				if (!an)
				{
					throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(7407));
				}
				bw = value;
				if (value == null)
				{
					aj = (VectorSet) ((int) aj & StreamLoader.ExtractActivator(8328));
				}
				else
				{
					aj = (VectorSet) ((int) aj | StreamLoader.ExtractActivator(8332));
				}
			}
		}

		/// <summary>
		/// Read-only. It calls ReduceToolbox first, then turns a masked test of aj into 1 or 0 and
		/// compares that with a constant to produce the result.
		/// </summary>
		[ComVisible(false)]
		public bool HideMethod
		{
			get
			{
				ReduceToolbox();
				return
					(((int) aj & StreamLoader.ExtractActivator(8336))
					 == StreamLoader.ExtractActivator(8340) ? 1 : 0) ==
					StreamLoader.ExtractActivator(8344);
			}
		}

		/// <summary>
		/// The getter uses the same masked-compare pattern as HideMethod. The setter is guarded by
		/// an like a_'s and clears or sets one aj bit according to value.
		/// </summary>
		[ComVisible(false)]
		public bool ReduceNode
		{
			get
			{
				ReduceToolbox();
				return
					(((int) aj & StreamLoader.ExtractActivator(8348))
					 == StreamLoader.ExtractActivator(8352) ? 1 : 0) ==
					StreamLoader.ExtractActivator(8356);
			}
			set
			{
				if (!an)
				{
					throw DatabaseResolver.ExtractActivator(PluginInfo.ExtractActivator(7407));
				}
				if (!value)
				{
					aj = (VectorSet) ((int) aj & StreamLoader.ExtractActivator(8360));
				}
				else
				{
					aj = (VectorSet) ((int) aj | StreamLoader.ExtractActivator(8364));
				}
			}
		}

		#endregion

		#region Other Code

		/// <summary>
		/// This getter and the setter below form a plain accessor pair over bx with no checks.
		/// </summary>
		public Assembly get_ResolveDriveAssembly()
		{
			return bx;
		}

		public void set_ResolveDrive(Assembly value)
		{
			bx = value;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Copies state through JoinAssembly, then also takes am from value. JoinAssembly moves
		/// some fields, so value is left with those fields reset.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[ComVisible(false)]
		public void ResolveDrive(ControlService value)
		{
			JoinAssembly(value);
			am = value.am;
		}

		/// <summary>
		/// Copies the serialized fields first, then shared references. bn and bo are re-pointed at
		/// this instance so they refer back to the new owner instead of value. OrderAssembly runs
		/// last and moves the remaining fields out of value.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		public virtual void JoinAssembly(ControlService value)
		{
			ResolveAssembly(value);
			ag = value.ag;
			bn = value.bn;
			if (bn != null)
			{
				bn.ej = this;
			}
			bo = value.bo;
			if (bo != null)
			{
				bo.idDisposed = this;
			}
			bm = value.bm;
			OrderAssembly(value);
		}

		/// <summary>
		/// Moves rather than copies: each field is taken and then reset on value to a fixed value.
		/// A second call with the same source therefore transfers the reset values, not the
		/// originals.
		/// </summary>
		private void OrderAssembly(ControlService value)
		{
			bl = value.bl;
			value.bl = PackageInfo.idDisposed;
			bi = value.bi;
			value.bi = DomainEventArgs.idDisposed;
			bk = value.bk;
			value.bk = DomainEventArgs.idDisposed;
			ck = value.ck;
			cl = value.cl;
			value.ck = DriveStack.idDisposed;
			value.cl = EditorScope.idDisposed;
		}

		/// <summary>
		/// Copies every field the serializer reads, including aj, ak and al, so a later
		/// ResolveAssembly() on this instance sees the same flags. ar passes through
		/// ActivatorTable.DetachIcon and bw through two calls, not a direct assignment. A null bw
		/// maps to EmulatorStream.idDisposed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResolveAssembly(ControlService value)
		{
			aj = value.aj;
			ak = value.ak;
			al = value.al;
			at = value.at;
			ar = ActivatorTable.DetachIcon(value.ar);
			au = value.au;
			av = value.av;
			ay = value.ay;
			ct = value.ct;
			userDataSet = value.userDataSet;
			ax = value.ax;
			ai = value.ai;
			wrapperCollection = value.wrapperCollection;
			namesHandle = value.namesHandle;
			timerPosition = value.timerPosition;
			ap = value.ap;
			aq = value.aq;
			previousCancel = value.previousCancel;
			ao = value.ao;
			activeSyncObject = value.activeSyncObject;
			options = value.options;
			aw = value.aw;
			cj = value.cj;
			cn = value.cn;
			bu = value.bu;
			bw = value.bw == null ? EmulatorStream.idDisposed : LineList.ExtractActivator(ActivatorEventArgs.ExtractActivator(value.bw));
			// Runs after all fields are assigned, passing a flag computed by comparing a constant
			// with zero.
			DetachIcon(StreamLoader.ExtractActivator(8368) != 0);
		}

		/// <summary>
		/// Returns bz. This overload shares its name with the Assembly-typed setter but uses a
		/// different backing field.
		/// </summary>
		public ToolboxSet get_ResolveDrive()
		{
			return bz;
		}

		/// <summary>
		/// Storing a new bz resets bm and am to constant values. DetachIcon then runs before be is
		/// handed to ToolbarSerializer, so that call sees the reset state.
		/// </summary>
		public void set_ResolveDrive(ToolboxSet value)
		{
			bz = value;
			bm = (Window)StreamLoader.ExtractActivator(8372);
			am = (ClientCollection) StreamLoader.ExtractActivator(8376);
			DetachIcon();
			ToolbarSerializer.ExtractActivator(be);
		}

		#endregion
	}
}
