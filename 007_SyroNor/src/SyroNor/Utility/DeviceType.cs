using SyroNor.Core.OptimizationContracts;
using System.IO;

namespace SyroNor.Utility
{
	/// <summary>
	/// Stream wrapper that inverts (NOTs) every byte read from or written to the underlying stream.
	/// </summary>
	class DeviceType : System.IO.Stream
	{
		/// <summary>
		/// The underlying stream
		/// </summary>
		private System.IO.Stream innerStream;

		/// <summary>
		/// default constructor
		/// </summary>
		/// <param name="stream"></param>
		internal DeviceType(System.IO.Stream stream)
		{
			// No null check here. A null stream surfaces as a NullReferenceException on first
			// member access.
			this.innerStream = stream;
		}

		/// <summary>
		/// Property for reading
		/// </summary>
		public override bool CanRead
		{
			get
			{
				return this.innerStream.CanRead;
			}
		}

		/// <summary>
		/// Property for seeking
		/// </summary>
		public override bool CanSeek
		{
			get
			{
				return this.innerStream.CanSeek;
			}
		}

		/// <summary>
		/// Property for writing
		/// </summary>
		public override bool CanWrite
		{
			get
			{
				return this.innerStream.CanWrite;
			}
		}

		/// <summary>
		/// Flushes the underlying stream
		/// </summary>
		public override void Flush()
		{
			this.innerStream.Flush();
		}

		/// <summary>
		/// Returns length of the underlying stream
		/// </summary>
		public override long Length
		{
			get
			{
				return this.innerStream.Length;
			}
		}

		/// <summary>
		/// Gets/Sets the position in the underlying strean
		/// </summary>
		public override long Position
		{
			get
			{
				return this.innerStream.Position;
			}
			set
			{
				this.innerStream.Position = value;
			}
		}

		/// <summary>
		/// This function support low-level reads to the stream
		/// </summary>
		/// <param name="buffer"></param>
		/// <param name="offset"></param>
		/// <param name="count"></param>
		/// <returns></returns>
		public override int Read(byte[] buffer, int offset, int count)
		{
			int bytesRead = this.innerStream.Read(buffer, offset, count);

			// Only the bytes actually read are inverted. When the inner stream returns fewer than
			// count, the rest of the buffer is left untouched. When it returns zero, nothing
			// changes.
			for (int i = 0; i < bytesRead; i++)
			{
				buffer[offset + i] = (byte)~buffer[offset + i];
			}

			return bytesRead;
		}

		/// <summary>
		/// This sets the stream to that position - low level function support to enable more generic use
		/// </summary>
		/// <param name="offset"></param>
		/// <param name="origin"></param>
		/// <returns></returns>
		public override long Seek(long offset, System.IO.SeekOrigin origin)
		{
			// Seeking passes straight through. Each byte is inverted on its own, with no state
			// carried over, so any position maps to the same byte in the inner stream.
			return this.innerStream.Seek(offset, origin);
		}

		/// <summary>
		/// Set the length of the underlying buffer
		/// </summary>
		/// <param name="value"></param>
		public override void SetLength(long value)
		{
			this.innerStream.SetLength(value);
		}

		/// <summary>
		/// This provides support for low level writes to the stream
		/// </summary>
		/// <param name="buffer"></param>
		/// <param name="offset"></param>
		/// <param name="count"></param>
		public override void Write(byte[] buffer, int offset, int count)
		{
			// write out values
			byte[] inverted = new byte[count];
			for (int i = 0; i < count; i++)
			{
				// The inverted bytes go to a copy, so the caller's array is left as it was.
				inverted[i] = (byte)~buffer[offset + i];
			}

			// Invoke underlying write
			this.innerStream.Write(inverted, 0, count);
		}
	}
}
