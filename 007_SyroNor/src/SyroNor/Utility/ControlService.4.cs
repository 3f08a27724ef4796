/*
 * Reads a flag-driven binary record into the fields of ControlService, and can later rebuild and
 * process that record. ResolveAssembly(byte[]) reads a flags word into aj. It then moves a cursor
 * x through the buffer, reading each optional field only when its bit in aj is set and otherwise
 * resetting the field to a default. A second flags byte, al, controls the last three fields.
 * FindMenuItem keeps the presence bit for bu in aj matched to the value it stores. kn temporarily
 * rewrites aj, serializes through the parameterless ResolveAssembly overload, and returns the
 * StreamList result, or an empty string.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace SyroNor.Utility
{
	internal partial class ControlService
	{
		/// <summary>
		/// Fields must be read in exactly the order they were written, because each read starts at
		/// x and then advances x by the field's size. A set bit over a buffer that is too short
		/// makes BitConverter or Buffer.BlockCopy throw.
		/// </summary>
		internal void ResolveAssembly (byte[] e)
		{
			// The flags word sits at a fixed offset, and x then serves as the running cursor for
			// every later field.
			Int32 x = StreamLoader.ExtractActivator(7060);
			aj = (VectorSet)BitConverter.ToInt32(e, x);
			
			x+= StreamLoader.ExtractActivator(7064);
			// Each field gets its default before its bit is tested, so a record without that field
			// does not keep a value from an earlier parse.
			at = (PaneSet)StreamLoader.ExtractActivator(7068);
			if (((int)aj & StreamLoader.ExtractActivator(7072)) != StreamLoader.ExtractActivator(7076))
			{
				at = (PaneSet)BitConverter.ToInt32(e,x);
				
				x+= StreamLoader.ExtractActivator(7080);
			}
			au = DateTime.MinValue;
			if (((int)aj & StreamLoader.ExtractActivator(7084)) != StreamLoader.ExtractActivator(7088))
			{
				long y = BitConverter.ToInt64(e, x);
				au = DateTime.FromBinary (y);
				x+= StreamLoader.ExtractActivator(7092);
			}
			av = DateTime.MaxValue;
			if (((int)aj & StreamLoader.ExtractActivator(7096)) != StreamLoader.ExtractActivator(7100))
			{
				long z = BitConverter.ToInt64(e, x);
				av = DateTime.FromBinary (z);
				x+= StreamLoader.ExtractActivator(7104);
			}
			ay = NodeStream.idDisposed;
			if (((int)aj & StreamLoader.ExtractActivator(7108)) != StreamLoader.ExtractActivator(7112))
			{
				// The length prefix is a signed 16-bit value, and a negative prefix makes the
				// array allocation throw.
				int length = BitConverter.ToInt16(e, x);
				x+= StreamLoader.ExtractActivator(7116);
				ay = new byte[length];
				Buffer.BlockCopy(e, x, ay, StreamLoader.ExtractActivator(7120), length);
				x+= length;
			}
		
		
			userDataSet = (Int16)StreamLoader.ExtractActivator(7124);
			if (((int)aj & StreamLoader.ExtractActivator(7128)) != StreamLoader.ExtractActivator(7132))
			{
				userDataSet = BitConverter.ToInt16(e,x);
				
				x+= StreamLoader.ExtractActivator(7136);
			}
			wrapperCollection = (Int16)StreamLoader.ExtractActivator(7140);
			if (((int)aj & StreamLoader.ExtractActivator(7144)) != StreamLoader.ExtractActivator(7148))
			{
				wrapperCollection = BitConverter.ToInt16(e,x);
				
				x+= StreamLoader.ExtractActivator(7152);
			}
			namesHandle = (Int16)StreamLoader.ExtractActivator(7156);
			if (((int)aj & StreamLoader.ExtractActivator(7160)) != StreamLoader.ExtractActivator(7164))
			{
				namesHandle = BitConverter.ToInt16(e,x);
				
				x+= StreamLoader.ExtractActivator(7168);
			}
			timerPosition = (Int16)StreamLoader.ExtractActivator(7172);
			if (((int)aj & StreamLoader.ExtractActivator(7176)) != StreamLoader.ExtractActivator(7180))
			{
				timerPosition = BitConverter.ToInt16(e,x);
				
				x+= StreamLoader.ExtractActivator(7184);
			}
			ap = (Int16)StreamLoader.ExtractActivator(7188);
			if (((int)aj & StreamLoader.ExtractActivator(7192)) != StreamLoader.ExtractActivator(7196))
			{
				// This field is read as a single byte rather than the two bytes its neighbours
				// use.
				ap = e[x];
				x+= StreamLoader.ExtractActivator(7200);
			}
			aq = (Int16)StreamLoader.ExtractActivator(7204);
			if (((int)aj & StreamLoader.ExtractActivator(7208)) != StreamLoader.ExtractActivator(7212))
			{
				aq = BitConverter.ToInt16(e,x);
				
				x+= StreamLoader.ExtractActivator(7216);
			}
			previousCancel = (Int16)StreamLoader.ExtractActivator(7220);
			if (((int)aj & StreamLoader.ExtractActivator(7224)) != StreamLoader.ExtractActivator(7228))
			{
				previousCancel = BitConverter.ToInt16(e,x);
				
				x+= StreamLoader.ExtractActivator(7232);
			}
			ao = (Int16)StreamLoader.ExtractActivator(7236);
			if (((int)aj & StreamLoader.ExtractActivator(7240)) != StreamLoader.ExtractActivator(7244))
			{
				ao = BitConverter.ToInt16(e, x);
				
				x+= StreamLoader.ExtractActivator(7248);
			}
			ax = string.Empty;
			if (((int)aj & StreamLoader.ExtractActivator(7252)) != StreamLoader.ExtractActivator(7256))
			{
				// When the prefix is not above the threshold, ax stays empty, but x still moves
				// past the four-byte prefix.
				Int32 textLength = BitConverter.ToInt32(e,x);
				
				x+= StreamLoader.ExtractActivator(7260);
				if (textLength > StreamLoader.ExtractActivator(7264))
				{
					ax = Encoding.UTF8.GetString(e, x, textLength);
					x+= textLength;
				}
			}
		
			ai = NodeStream.idDisposed;
			// This block needs one bit set and another clear. The key length comes from
			// StreamList.DetachIcon(ah) rather than from the buffer, so writer and reader must
			// agree on both that length and the divisor.
			if (((int)aj & StreamLoader.ExtractActivator(7268)) != StreamLoader.ExtractActivator(7272)
				&& ((int)aj & StreamLoader.ExtractActivator(7276)) == StreamLoader.ExtractActivator(7280))
			{
				int keyLength = StreamList.DetachIcon(ah);
				ai =  new byte[keyLength / StreamLoader.ExtractActivator(7284)];
				System.Buffer.BlockCopy (e, x, ai, StreamLoader.ExtractActivator(7288), keyLength / StreamLoader.ExtractActivator(7292));
				x+= keyLength / StreamLoader.ExtractActivator(7296);
			}
			bw = EmulatorStream.idDisposed;
			if (((int)aj & StreamLoader.ExtractActivator(7300)) != StreamLoader.ExtractActivator(7304))
			{
				bw = new AssemblyName();
				MemoryStream stream = new MemoryStream (e, x, (int)DiskContext.ExtractActivator(e) - x, StreamLoader.ExtractActivator(7308) != 0);
				BinaryReader reader = new BinaryReader(stream, Encoding.UTF8);
				// bv is a second flags byte that lists which AssemblyName parts follow. ReadString
				// expects BinaryReader's 7-bit-encoded length prefix.
				bv = (PartitionEditor)reader.ReadByte();
				if (((int)bv & StreamLoader.ExtractActivator(7312)) != 0)
				{
					bw.Name = reader.ReadString();
				}
				// Version parts whose bits are clear keep these defaults. The Version constructor
				// throws if any part is negative.
				int major = StreamLoader.ExtractActivator(7316);
				int minor = StreamLoader.ExtractActivator(7320);
				int build = StreamLoader.ExtractActivator(7324);
				int revision = StreamLoader.ExtractActivator(7328);
				if (((int)bv & StreamLoader.ExtractActivator(7332)) != 0)
				{
					major = reader.ReadInt32();
				}
				if (((int)bv & StreamLoader.ExtractActivator(7336)) != 0)
				{
					minor = reader.ReadInt32();
				}
				if (((int)bv & StreamLoader.ExtractActivator(7340)) != 0)
				{
					build = reader.ReadInt32();
				}
				if (((int)bv & StreamLoader.ExtractActivator(7344)) != 0)
				{
					revision = reader.ReadInt32();
				}
				bw.Version = new Version(major, minor, build, revision);
				if (((int)bv & StreamLoader.ExtractActivator(7348)) != 0)
				{
					// If the stream ends early, ReadBytes returns a shorter array instead of
					// throwing.
					byte[] publicKey = reader.ReadBytes(StreamLoader.ExtractActivator(7352));
					if (publicKey != null)
					{
						bw.SetPublicKey (publicKey);
					}
				}
			
				x+= (int)stream.Length;
			}
			activeSyncObject = FunctionInvoker.idDisposed;
			if (((int)aj & StreamLoader.ExtractActivator(7356)) != StreamLoader.ExtractActivator(7360))
			{
				Int32 syncLength = BitConverter.ToInt32(e,x);
				
				x+= StreamLoader.ExtractActivator(7364);
				if (syncLength > StreamLoader.ExtractActivator(7368))
				{
					activeSyncObject = Encoding.UTF8.GetString(e, x, syncLength);
					x+= syncLength;
				}
			}
		
			ar = NodeStream.idDisposed;
			if (((int)aj & StreamLoader.ExtractActivator(7372)) != StreamLoader.ExtractActivator(7376))
			{
				// The code length is one byte, so the code can be at most 255 bytes.
				int codeLength = e[x];
				x+= StreamLoader.ExtractActivator(7380);
				ar = new byte[codeLength];
				Buffer.BlockCopy(e, x, ar, StreamLoader.ExtractActivator(7384), codeLength);
				x+= codeLength;
				// When this further bit is clear, at is recomputed from ar and replaces the value
				// read near the start.
				if (((int)aj & StreamLoader.ExtractActivator(7388)) == StreamLoader.ExtractActivator(7392))
				{
					at = ActivatorTable.mf (ar);
				}
			}
			else if ((int)at != 0)
			{
				// Without a stored code, a nonzero at is turned into its four bytes in the
				// machine's byte order.
				ar = BitConverter.GetBytes ((uint)at);
			}
			aw = TimeSpan.Zero;
			if (((int)aj & StreamLoader.ExtractActivator(7396)) != StreamLoader.ExtractActivator(7400))
			{
				// The stored value is a raw tick count, with 10,000 ticks per millisecond.
				aw = new TimeSpan(BitConverter.ToInt64(e, x));
				x+= StreamLoader.ExtractActivator(7404);
			}
			bu = FunctionInvoker.idDisposed;
			if (((int)aj & StreamLoader.ExtractActivator(7408)) != StreamLoader.ExtractActivator(7412))
			{
				Int32 nameLength = BitConverter.ToInt32(e,x);
				
				x+= StreamLoader.ExtractActivator(7416);
				if (nameLength > StreamLoader.ExtractActivator(7420))
				{
					bu = Encoding.UTF8.GetString(e, x, nameLength);
					x+= nameLength;
				}
			}
			cj = StreamLoader.ExtractActivator(7424);
			if (((int)aj & StreamLoader.ExtractActivator(7428)) != StreamLoader.ExtractActivator(7432))
			{
				cj = BitConverter.ToInt32 (e, x);
				
				x+= StreamLoader.ExtractActivator(7436);
			}
			ak = (ProjectStack)StreamLoader.ExtractActivator(7440);
			if (((int)aj & StreamLoader.ExtractActivator(7444)) != StreamLoader.ExtractActivator(7448))
			{
				ak = (ProjectStack)e[x];
				x+= StreamLoader.ExtractActivator(7452);
			}
			al = (ViewCollection)StreamLoader.ExtractActivator(7456);
			if (((int)aj & StreamLoader.ExtractActivator(7460)) != StreamLoader.ExtractActivator(7464))
			{
				al = (ViewCollection)e[x];
				x+= StreamLoader.ExtractActivator(7468);
			}
			cn = DateTime.MaxValue;
			// al, read just above, controls the last three fields, and its bits are tested against
			// zero.
			if (((int)al & StreamLoader.ExtractActivator(7472)) != 0)
			{
				long ticks = BitConverter.ToInt64 (e, x);
				cn = DateTime.FromBinary (ticks);
				
				
				x+= StreamLoader.ExtractActivator(7476);
			}
			ct = NodeStream.idDisposed;
			if (((int)al & StreamLoader.ExtractActivator(7480)) != 0)
			{
				int dataLength = BitConverter.ToInt16 (e, x);
				
				x+= StreamLoader.ExtractActivator(7484);
				ct = new byte[dataLength];
				Buffer.BlockCopy (e, x, ct, StreamLoader.ExtractActivator(7488), dataLength);
				x+= dataLength;
			}
			options = FunctionInvoker.idDisposed;
			if (((int)al & StreamLoader.ExtractActivator(7492)) != 0)
			{
				int optionsLength = BitConverter.ToInt32(e,x);
				
				x+= StreamLoader.ExtractActivator(7496);
				if (optionsLength > StreamLoader.ExtractActivator(7500))
				{
					options = Encoding.UTF8.GetString(e, x, optionsLength);
					x+= optionsLength;
				}
			}
			// The whole source buffer is kept after parsing.
			bt = e;
		}
		
		/// <summary>
		/// The getter calls ReduceToolbox before returning bu and ignores its result. The setter
		/// throws when an is false, then sets bu's bit when the new value's length is above the
		/// threshold and clears it otherwise, so null always clears it.
		/// </summary>
		public string FindMenuItem
		{
			get 
			{
				bool ready = this.ReduceToolbox();
				return bu;
			}
			set 
			{
				if (an == false)
					throw DatabaseResolver.ExtractActivator (PluginInfo.ExtractActivator(7407));
				bu = value;
				if (bu != null)
				{
					if (bu.Length > StreamLoader.ExtractActivator(7504))
					{
						aj = (VectorSet)((int)aj | StreamLoader.ExtractActivator(7508));
						return;
					}
				}
				aj = (VectorSet)((int)aj & StreamLoader.ExtractActivator(7512));
			}
		}
		
		/// <summary>
		/// If the first tested bit is set, bu is returned unchanged. Otherwise, when ai is present,
		/// the record is serialized under rewritten flags and processed by
		/// StreamList.ExtractActivator. In every other case it returns an empty string.
		/// </summary>
		public string kn ()
		{
			bool ready = this.ReduceToolbox();
			try
			{
				if (((int)aj & StreamLoader.ExtractActivator(7516)) != StreamLoader.ExtractActivator(7520))
					return bu;
				// Saving aj lets the finally block restore the caller's flags even when
				// serialization or processing throws.
				VectorSet saved = aj;
				try
				{
					byte[] data, header;
					if (ai != null)
					{
						aj = (VectorSet)((int)aj & StreamLoader.ExtractActivator(7524));
						aj = (VectorSet)((int)aj | StreamLoader.ExtractActivator(7528));


						// The flags are rewritten first, so both the serialized data and the
						// header built from (int)aj reflect the changed bits.
						data = ResolveAssembly ();
						header = DiskStack.ExtractActivator ((int)aj);
						// The header is applied to data before StreamList processes it.
						OptionsAttribute.ExtractActivator (header, data, StreamLoader.ExtractActivator(7532));


						// Which StreamList.ExtractActivator overload runs depends on the value
						// StreamList.DetachIcon(ah) returns.
						return (StreamList.DetachIcon(ah) == StreamLoader.ExtractActivator(7536))
							? StreamList.ExtractActivator (data, ai, StreamLoader.ExtractActivator(7540), StreamLoader.ExtractActivator(7544) != 0)
							: StreamList.ExtractActivator (data, ai);
					}
				}
				finally
				{
					aj = saved;
				}
			}
			catch
			{ }
			// Every exception is caught above, so callers see failure only as this empty string.
			return System.String.Empty;
		}
	}
}
