using System;
using System.Globalization;
using System.Reflection;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.IO.Compression;

namespace SyroNor.Utility
{
    class ConfigTree
    {
        private static readonly object idDisposed;

        private static readonly int cw;

        private static readonly int rootLock;

        private static readonly MemoryStream cx;

        private static readonly MemoryStream cy;

        private static readonly byte cz;

        // Methods
        static ConfigTree()
        {
            ConfigTree.cx = null;
            ConfigTree.cy = null;
            ConfigTree.cw = 2147483647;
            ConfigTree.rootLock = -2147483648;
            ConfigTree.cx = new MemoryStream(0);
            ConfigTree.cy = new MemoryStream(0);
            ConfigTree.idDisposed = new object();
        }

        public ConfigTree()
        {
        }

        private static string GetShortName(Assembly a)
        {
            string text = a.FullName;
            int num = text.IndexOf(',');
            if (num >= 0)
            {
                text = text.Substring(0, num);
            }
            return text;
        }

        private static byte[] GetPublicKeyToken(Assembly a)
        {
            byte[] result;
            try
            {
                string text = a.FullName;
                int num = text.IndexOf("PublicKeyToken=");
                if (num < 0)
                {
                    num = text.IndexOf("publickeytoken=");
                }
                if (num < 0)
                {
                    result = null;
                }
                else
                {
                    num += 15;
                    if (text[num] == 'n' || text[num] == 'N')
                    {
                        result = null;
                    }
                    else
                    {
                        string description = text.Substring(num, 16);
                        long num2 = long.Parse(description, NumberStyles.HexNumber);
                        byte[] array = BitConverter.GetBytes(num2);
                        Array.Reverse(array);
                        result = array;
                    }
                }
            }
            catch
            {
                result = null;
            }
            return result;
        }

        internal static byte[] ExtractActivator(Stream s)
        {
            byte[] result;
            lock (ConfigTree.idDisposed)
            {
                result = ConfigTree.DetachIcon(97L, s);
            }
            return result;
        }

        internal static byte[] ExtractActivator(long exipirationTickCount, Stream s)
        {
            byte[] result;
            try
            {
                result = ConfigTree.ExtractActivator(s);
            }
            catch (HostProtectionException)
            {
                result = ConfigTree.DetachIcon(97L, s);
            }
            return result;
        }

        internal static byte[] DetachIcon(long exipirationTickCount, Stream s)
        {
            Stream stream = s;
            MemoryStream memoryStream = null;
            for (int i = 1; i < 4; i++)
            {
                int ns = s.ReadByte();
            }
            ushort valueOfIndirect = (ushort)s.ReadByte();
            valueOfIndirect = (UInt16)~valueOfIndirect;
            if ((valueOfIndirect & 2) != 0)
            {
                DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
                byte[] array2 = new byte[8];
                int num = s.Read(array2, 0, 8);
                dESCryptoServiceProvider.IV = array2;
                byte[] array3 = new byte[8];
                int num2 = s.Read(array3, 0, 8);
                bool flag = true;
                byte[] array4 = array3;
                for (int j = 0; j < array4.Length; j++)
                {
                    byte b = array4[j];
                    if (b != 0)
                    {
                        flag = false;
                        break;
                    }
                }
                if (flag)
                {
                    array3 = ConfigTree.GetPublicKeyToken(Assembly.GetCallingAssembly());
                }
                dESCryptoServiceProvider.Key = array3;
                if (ConfigTree.cx == null)
                {
                    if (ConfigTree.cw == 2147483647)
                    {
                        ConfigTree.cx.Capacity = (Int32)s.Length;
                    }
                    else
                    {
                        ConfigTree.cx.Capacity = ConfigTree.cw;
                    }
                }
                ConfigTree.cx.Seek(0L, SeekOrigin.Begin);
                ConfigTree.cx.SetLength(0L);
                ICryptoTransform cryptoTransform = dESCryptoServiceProvider.CreateDecryptor();
                Int32 inputBlockSize = cryptoTransform.InputBlockSize;
                int outputBlockSize = cryptoTransform.OutputBlockSize;
                Byte[] array5 = new byte[inputBlockSize];
                byte[] array6 = new byte[outputBlockSize];
                int num3 = (int)s.Position;
                while (num3 + inputBlockSize < s.Length)
                {
                    int ln = s.Read(array5, 0, inputBlockSize);
                    int count = cryptoTransform.TransformBlock(array5, 0, inputBlockSize, array6, 0);
                    ConfigTree.cx.Write(array6, 0, count);
                    num3 += inputBlockSize;
                }
                int num4 = s.Read(array5, 0, (int)(s.Length - num3));
                byte[] array7 = cryptoTransform.TransformFinalBlock(array5, 0, (int)(s.Length - num3));
                ConfigTree.cx.Write(array7, 0, array7.Length);
                stream = ConfigTree.cx;
                ConfigTree.cx.Seek(0L, SeekOrigin.Begin);
                memoryStream = ConfigTree.cx;
            }
            if ((valueOfIndirect & 8) != 0)
            {
                if (ConfigTree.cy == null)
                {
                    if (ConfigTree.rootLock == -2147483648)
                    {
                        ConfigTree.cy.Capacity = (Int32)stream.Length * 2;
                    }
                    else
                    {
                        ConfigTree.cy.Capacity = ConfigTree.rootLock;
                    }
                }
                ConfigTree.cy.Seek(0L, SeekOrigin.Begin);
                ConfigTree.cy.SetLength(0L);
                DeflateStream deflateStream = new DeflateStream(stream, CompressionMode.Decompress);
                int num5 = 1000;
                byte[] array8 = new byte[num5];
                int num6;
                do
                {
                    num6 = deflateStream.Read(array8, 0, num5);
                    if (num6 > 0)
                    {
                        ConfigTree.cy.Write(array8, 0, num6);
                    }
                }
                while (num6 >= num5);
                memoryStream = ConfigTree.cy;
            }
            if (memoryStream != null)
            {
                return memoryStream.ToArray();
            }
            byte[] array9 = new byte[s.Length - s.Position];
            int num7 = s.Read(array9, 0, array9.Length);
            return array9;
        }
    }
}
