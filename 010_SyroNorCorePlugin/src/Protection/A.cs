using System;
using System.Security;
using System.Reflection;
using System.Diagnostics;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Resources;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Protection
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		private static readonly ResourceManager Manager =
		new ResourceManager(StringTable.GetString(1), typeof(LocalizedDescriptionAttribute).Assembly);

		private readonly string description = string.Empty;

		public LocalizedDescriptionAttribute(string resourceKey)
		{
			description = Manager.GetString(resourceKey, CultureInfo.CurrentCulture);
		}

		public override string Description
		{
			get
			{
				return description;
			}
		}
	}
	internal partial class StrongNameValidator
	{
		[DllImport("mscoree.dll", EntryPoint = "StrongNameSignatureVerificationEx", CharSet = CharSet.Unicode)]
		internal static extern bool StrongNameSignatureVerificationEx(
		string filePath,
		[MarshalAs(UnmanagedType.U1)] bool forceVerification,
		[MarshalAs(UnmanagedType.U1)] ref bool wasVerified);

		private static bool IsExpectedRuntime()
		{
			return (Type.GetType("Mono.Runtime") == null ? 1 : 0) == ConstantTable.ReadInt32(532);
		}

		internal static void Validate()
		{
			string publicKeyToken = "aWlImAWx5vA=";

			if (Environment.Version.Major >= ConstantTable.ReadInt32(536))
			{
				if (!IsExpectedRuntime())
				{
					ClrStrongNameVerifier.Verify(publicKeyToken);
					return;
				}
			}

			S(publicKeyToken);
		}

		private class ClrStrongNameVerifier
		{
			[ComImport]
			[Guid("BD39D1D2-BA2F-486a-89B0-B4B0CB466891")]
			[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
			private interface IRuntimeInfo
			{
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot1();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot2();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot3();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot4();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot5();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot6();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int GetInterface(
				ref Guid classId,
				ref Guid interfaceId,
				ref IntPtr instance);

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot8();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot9();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot10();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot11();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot12();
			}

			[ComImport]
			[Guid("D332DB9E-B9B3-4125-8207-A14884F53216")]
			[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
			private interface IMetaHost
			{
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int GetRuntime(
				string version,
				ref Guid interfaceId,
				out IntPtr runtime
				);

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int GetVersionFromFile(
				string filePath,
				StringBuilder version,
				ref uint length);

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot3();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot4();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot5();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot6();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot7();
			}

			[ComImport]
			[Guid("9FD93CCF-3280-4391-B3A9-96E1CDE77C8D")]
			[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
			private interface IStrongName
			{
				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot1();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot2();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot3();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot4();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot5();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot6();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot7();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot8();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot9();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot10();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot11();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot12();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot13();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot14();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot15();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot16();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot17();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot18();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot19();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot20();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int StrongNameSignatureVerificationEx(
				string filePath,
				byte forceVerification,
				ref byte wasVerified);

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot22();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot23();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot24();

				[MethodImpl(MethodImplOptions.PreserveSig)]
				int Slot25();
			}

			private static Guid ClsidStrongName;
			private static Guid IidStrongName;
			private static Guid ClsidMetaHost;
			private static Guid IidMetaHost;
			private static Guid IidRuntimeInfo;

			[DllImport("mscoree.dll", EntryPoint = "CLRCreateInstance")]
			private static extern int ClrCreateInstance(
			ref Guid classId,
			ref Guid interfaceId,
			ref IntPtr instance);

			static ClrStrongNameVerifier()
			{
				ClsidStrongName = new Guid(
				(uint)ConstantTable.ReadInt32(652), (ushort)ConstantTable.ReadInt32(656), (ushort)ConstantTable.ReadInt32(660),
				(byte)ConstantTable.ReadInt32(664), (byte)ConstantTable.ReadInt32(668), (byte)ConstantTable.ReadInt32(672),
				(byte)ConstantTable.ReadInt32(676), (byte)ConstantTable.ReadInt32(680), (byte)ConstantTable.ReadInt32(684),
				(byte)ConstantTable.ReadInt32(688), (byte)ConstantTable.ReadInt32(692));
				IidStrongName = new Guid(
				(uint)ConstantTable.ReadInt32(696), (ushort)ConstantTable.ReadInt32(700), (ushort)ConstantTable.ReadInt32(704),
				(byte)ConstantTable.ReadInt32(708), (byte)ConstantTable.ReadInt32(712), (byte)ConstantTable.ReadInt32(716),
				(byte)ConstantTable.ReadInt32(720), (byte)ConstantTable.ReadInt32(724), (byte)ConstantTable.ReadInt32(728),
				(byte)ConstantTable.ReadInt32(732), (byte)ConstantTable.ReadInt32(736));
				ClsidMetaHost = new Guid(
				(uint)ConstantTable.ReadInt32(740), (ushort)ConstantTable.ReadInt32(744), (ushort)ConstantTable.ReadInt32(748),
				(byte)ConstantTable.ReadInt32(752), (byte)ConstantTable.ReadInt32(756), (byte)ConstantTable.ReadInt32(760),
				(byte)ConstantTable.ReadInt32(764), (byte)ConstantTable.ReadInt32(768), (byte)ConstantTable.ReadInt32(772),
				(byte)ConstantTable.ReadInt32(776), (byte)ConstantTable.ReadInt32(780));
				IidMetaHost = new Guid(
				(uint)ConstantTable.ReadInt32(784), (ushort)ConstantTable.ReadInt32(788), (ushort)ConstantTable.ReadInt32(792),
				(byte)ConstantTable.ReadInt32(796), (byte)ConstantTable.ReadInt32(800), (byte)ConstantTable.ReadInt32(804),
				(byte)ConstantTable.ReadInt32(808), (byte)ConstantTable.ReadInt32(812), (byte)ConstantTable.ReadInt32(816),
				(byte)ConstantTable.ReadInt32(820), (byte)ConstantTable.ReadInt32(824));
				IidRuntimeInfo = new Guid(
				(uint)ConstantTable.ReadInt32(828), (ushort)ConstantTable.ReadInt32(832), (ushort)ConstantTable.ReadInt32(836),
				(byte)ConstantTable.ReadInt32(840), (byte)ConstantTable.ReadInt32(844), (byte)ConstantTable.ReadInt32(848),
				(byte)ConstantTable.ReadInt32(852), (byte)ConstantTable.ReadInt32(856), (byte)ConstantTable.ReadInt32(860),
				(byte)ConstantTable.ReadInt32(864), (byte)ConstantTable.ReadInt32(868));
			}

			internal static void Verify(string publicKeyToken)
			{
				bool verified = (byte)ConstantTable.ReadInt32(600) != 0;
				Exception failure = null;

				try
				{
					if (publicKeyToken != null)
					{
						if (publicKeyToken.Length > ConstantTable.ReadInt32(604))
						{
							byte[] expectedToken = Convert.FromBase64String(publicKeyToken);

							if (expectedToken != null)
							{
								byte[] actualToken = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken();

								int index = ConstantTable.ReadInt32(608);

								while (index < expectedToken.Length)
								{
									if (expectedToken[index] != actualToken[index])
									{
										throw new Exception("Public Key mistmatch");
									}

									index += ConstantTable.ReadInt32(612);
								}
							}
						}
					}

					string location = Assembly.GetExecutingAssembly().Location;

					if ((location == null) || (location.Length == 0))
					{
						verified = (byte)ConstantTable.ReadInt32(616) != 0;
					}
					else
					{
						verified = VerifyViaApi(location);

						if (!verified)
							throw new Exception("Verification via API failed.");
					}
				}
				catch (Exception exception)
				{
					failure = exception;
				}

				if (!verified)
				{
					string message =
					"Strong name validation for the assembly '" +
					Assembly.GetExecutingAssembly().GetName().Name +
					"'  failed. Assembly not strong-named or is tampered. ";

					if (failure != null)
					{
						message = message + failure.Message;
					}

					throw new Exception(message);
				}
			}

			private static bool VerifyViaApi(string filePath)
			{
				IMetaHost metaHost = null;
				IRuntimeInfo runtimeInfo = null;
				IStrongName strongName = null;

				try
				{
					IntPtr pointer = IntPtr.Zero;

					int result = ClrCreateInstance(
					ref ClsidMetaHost,
					ref IidMetaHost,
					ref pointer);

					if (result == 0)
					{
						if (pointer != IntPtr.Zero)
						{
							metaHost = Marshal.GetObjectForIUnknown(pointer) as IMetaHost;

							Marshal.Release(pointer);

							string version = Environment.Version.ToString();
							version = "v" + version.Substring(ConstantTable.ReadInt32(620), version.LastIndexOf((char)ConstantTable.ReadInt32(624)));

							pointer = IntPtr.Zero;

							result = metaHost.GetRuntime(version, ref IidRuntimeInfo, out pointer);

							if (result == 0)
							{
								if (pointer != IntPtr.Zero)
								{
									runtimeInfo = Marshal.GetObjectForIUnknown(pointer) as IRuntimeInfo;

									Marshal.Release(pointer);

									pointer = IntPtr.Zero;

									result = runtimeInfo.GetInterface(ref ClsidStrongName, ref IidStrongName, ref pointer);

									if (result == 0)
									{
										if (pointer != IntPtr.Zero)
										{
											strongName = Marshal.GetObjectForIUnknown(pointer) as IStrongName;

											Marshal.Release(pointer);

											byte wasVerified = (byte)ConstantTable.ReadInt32(628);

											result = strongName.StrongNameSignatureVerificationEx(filePath, (byte)ConstantTable.ReadInt32(632), ref wasVerified);

											return (result != 0 ? ConstantTable.ReadInt32(644) : ((wasVerified == ConstantTable.ReadInt32(636) ? 1 : 0) == ConstantTable.ReadInt32(640) ? 1 : 0)) != 0;
										}
									}
								}
							}
						}
					}
				}
				finally
				{
					if (strongName != null)
					{
						Marshal.ReleaseComObject(strongName);
						strongName = null;
					}
					if (runtimeInfo != null)
					{
						Marshal.ReleaseComObject(runtimeInfo);
						runtimeInfo = null;
					}
					if (metaHost != null)
					{
						Marshal.ReleaseComObject(metaHost);
						metaHost = null;
					}
				}

				return ConstantTable.ReadInt32(648) != 0;
			}
		}
	}
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[DebuggerNonUserCode()]
	internal class Resources
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new ResourceManager(StringTable.GetString(1), typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resources()
		{
		}

		internal static string ACCESSED
		{
			get
			{
				return ResourceManager.GetString(StringTable.GetString(597), resourceCulture);
			}
		}

		internal static string DELETED
		{
			get
			{
				return ResourceManager.GetString(StringTable.GetString(614), resourceCulture);
			}
		}

		internal static string MODIFIED
		{
			get
			{
				return ResourceManager.GetString(StringTable.GetString(629), resourceCulture);
			}
		}

		internal static string NEW
		{
			get
			{
				return ResourceManager.GetString(StringTable.GetString(646), resourceCulture);
			}
		}

		internal static string NONE
		{
			get
			{
				return ResourceManager.GetString(StringTable.GetString(653), resourceCulture);
			}
		}

		internal static string RENAMED
		{
			get
			{
				return ResourceManager.GetString(StringTable.GetString(662), resourceCulture);
			}
		}
	}
	internal class ConstantTable
	{
		internal static readonly byte[] data;
		static ConstantTable()
		{
			if (data == null)
			{
				string resourceName = "RGV2RW50ZXJwcmlzZS5Db3JlLlBsdWdpbiU=";
				byte[] nameBytes = Convert.FromBase64String(resourceName);
				resourceName = Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
				Stream resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
				data = ResourceDecoder.Decode(97, resourceStream);
			}
		}
		internal static int ReadInt32(int offset)
		{
			return BitConverter.ToInt32(data, offset);
		}

		internal static long ReadInt64(int offset)
		{
			return BitConverter.ToInt64(data, offset);
		}

		internal static float ReadSingle(int offset)
		{
			return BitConverter.ToSingle(data, offset);
		}

		internal static double ReadDouble(int offset)
		{
			return BitConverter.ToDouble(data, offset);
		}

		internal static void CopyTo(Array destination, int offset)
		{
			int length = 0;
			if ((data[offset] & 0x80) == 0x00)
			{
				length = data[offset++];
			}
			else if ((data[offset] & 0x40) == 0x00)
			{
				length = (data[offset++] & ~0x80) << 8;
				length |= data[offset++];
			}
			else
			{
				length = (data[offset++] & ~0xC0) << 24;
				length |= data[offset++] << 16;
				length |= data[offset++] << 8;
				length |= data[offset++];
			}

			if (length < 1)
				return;

			Buffer.BlockCopy(data, offset, destination, 0, length);
		}
	}
	internal class StringTable
	{
		internal static readonly byte[] data;

		static StringTable()
		{
			if (data == null)
			{
				string resourceName = "RGV2RW50ZXJwcmlzZS5Db3JlLlBsdWdpbiQ=";
				byte[] nameBytes = Convert.FromBase64String(resourceName);
				resourceName = Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
				Stream resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
				data = ResourceDecoder.Decode(97, resourceStream);
			}
		}

		internal static string GetString(int offset)
		{
			int length = 0;
			if ((data[offset] & 0x80) == 0x00)
			{
				length = data[offset++];
			}
			else if ((data[offset] & 0x40) == 0x00)
			{
				length = (data[offset++] & ~0x80) << 8;
				length |= data[offset++];
			}
			else
			{
				length = (data[offset++] & ~0xC0) << 24;
				length |= data[offset++] << 16;
				length |= data[offset++] << 8;
				length |= data[offset++];
			}
			if (length < 1)
				return string.Empty;

			string text = Encoding.Unicode.GetString(data, offset, length);

			return string.Intern(text);
		}
	}
	internal class ResourceDecoder
	{
		private static readonly object syncRoot;

		private static readonly MemoryStream decryptedBuffer;
		private static readonly MemoryStream inflatedBuffer;

		static ResourceDecoder()
		{
			decryptedBuffer = new MemoryStream(0);
			inflatedBuffer = new MemoryStream(0);

			syncRoot = new object();
		}

		private static byte[] GetPublicKeyToken(Assembly assembly)
		{
			try
			{
				string fullName = assembly.FullName;

				int index = fullName.IndexOf("PublicKeyToken=");
				if (index < 0)
				{
					index = fullName.IndexOf("publickeytoken=");
				}

				if (index < 0)
					return null;
				index += 15;

				// Do not have a public key token (not using sn.exe to sign the assembly
				if (fullName[index] == 'n' || fullName[index] == 'N')
					// It is "null"
					return null;

				string tokenText = fullName.Substring(index, 16);
				long tokenValue = Int64.Parse(tokenText, NumberStyles.HexNumber);

				byte[] token = BitConverter.GetBytes(tokenValue);

				Array.Reverse(token);
				return token;
			}
			catch
			{ }

			return null;
		}

		internal static byte[] DecodeLocked(Stream stream)
		{
			byte[] result;
			System.Threading.Monitor.Enter(syncRoot);

			try
			{
				result = DecodeCore(97, stream);
			}
			finally
			{
				System.Threading.Monitor.Exit(syncRoot);
			}

			return result;
		}

		internal static byte[] Decode(long seed, Stream stream)
		{
			try
			{
				return DecodeLocked(stream);
			}
			catch (HostProtectionException)
			{
				return DecodeCore(97, stream);
			}
		}

		internal static byte[] DecodeCore(long seed, Stream stream)
		{
			Stream source = stream;
			MemoryStream decoded = null;

			for (int index = 1; index < 4; index++)
			{
				stream.ReadByte();
			}

			ushort flags = (ushort)stream.ReadByte();
			flags = (ushort)~flags;

			if ((flags & 0x2) != 0)
			{
				DESCryptoServiceProvider des = new DESCryptoServiceProvider();

				byte[] iv = new byte[8];
				stream.Read(iv, 0, 8);
				des.IV = iv;

				byte[] key = new byte[8];
				stream.Read(key, 0, 8);

				bool keyIsEmpty = true;

				foreach (byte keyByte in key)
				{
					if (keyByte != 0)
					{
						keyIsEmpty = false;
						break;
					}
				}

				if (keyIsEmpty)
				{
					key = GetPublicKeyToken(Assembly.GetExecutingAssembly());
				}

				des.Key = key;

				decryptedBuffer.Position = 0;

				ICryptoTransform decryptor = des.CreateDecryptor();

				int inputBlockSize = decryptor.InputBlockSize;

				byte[] outputBlock = new byte[decryptor.OutputBlockSize];

				byte[] inputBlock = new byte[decryptor.InputBlockSize];

				int position = (int)stream.Position;
				while (position + inputBlockSize < stream.Length)
				{
					stream.Read(inputBlock, 0, inputBlockSize);
					int written = decryptor.TransformBlock(inputBlock, 0, inputBlockSize, outputBlock, 0);
					decryptedBuffer.Write(outputBlock, 0, written);

					position += inputBlockSize;
				}

				// At this point position has valid number of
				// bytes left for reading
				stream.Read(inputBlock, 0, (int)(stream.Length - position));
				byte[] finalBlock = decryptor.TransformFinalBlock(inputBlock, 0, (int)(stream.Length - position));
				decryptedBuffer.Write(finalBlock, 0, finalBlock.Length);

				source = decryptedBuffer;
				source.Position = 0;
				decoded = decryptedBuffer;
			}

			if ((flags & 0x8) != 0)
			{
				inflatedBuffer.Position = 0;

				DeflateStream inflater = new DeflateStream(source, CompressionMode.Decompress);

				int bufferSize = 1000;
				byte[] buffer = new byte[bufferSize];

				int read = 0;

				do
				{
					read = inflater.Read(buffer, 0, bufferSize);

					if (read > 0)
						inflatedBuffer.Write(buffer, 0, read);
				} while (read >= bufferSize);

				decoded = inflatedBuffer;
			}

			if (decoded != null)
			{
				return decoded.ToArray();
			}

			byte[] remaining = new byte[(int)(stream.Length - stream.Position)];
			stream.Read(remaining, 0, remaining.Length);

			return remaining;
		}
	}
}
