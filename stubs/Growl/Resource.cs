// Stand-in for Growl.CoreLibrary.Resource (Growl for Windows): an icon sent to the Growl server either as a URL or as
// binary data (an Image becomes PNG bytes), which GNTP carries in a section after the headers.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;

namespace Growl.CoreLibrary
{
    /// <summary>
    /// Binary data sent with a GNTP message, named by an identifier (the MD5 of the bytes).
    /// </summary>
    public class BinaryData
    {
        public BinaryData(byte[] data)
        {
            Data = data;
            using (MD5 md5 = MD5.Create())
            {
                ID = BitConverter.ToString(md5.ComputeHash(data)).Replace("-", string.Empty);
            }
        }

        public string ID { get; private set; }

        public byte[] Data { get; private set; }
    }

    /// <summary>
    /// An icon: a URL, or binary data.
    /// </summary>
    public class Resource
    {
        public const string ResourcePrefix = "x-growl-resource://";

        public Resource(string url)
        {
            Url = url;
        }

        public Resource(BinaryData data)
        {
            Data = data;
        }

        public string Url { get; private set; }

        public BinaryData Data { get; private set; }

        public bool IsRawData
        {
            get { return Data != null; }
        }

        public static implicit operator Resource(string url)
        {
            return url == null ? null : new Resource(url);
        }

        public static implicit operator Resource(Image image)
        {
            if (image == null)
            {
                return null;
            }

            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return new Resource(new BinaryData(stream.ToArray()));
            }
        }

        /// <summary>
        /// The header value: the URL, or the x-growl-resource:// reference to the data's section.
        /// </summary>
        public override string ToString()
        {
            return IsRawData ? ResourcePrefix + Data.ID : Url;
        }
    }
}
