/*
 * Wraps one level 3 open-file record copied from the API buffer and exposes its fields as
 * read/write properties. The setters change only this wrapper's copy.
 */
namespace SyroNor.Core.Monitoring.NetworkEnumerators
{
	using SyroNor.Core.Monitoring.Helpers;

    internal class NetFile3
    {
        /// <summary>
        /// The field is held by value, so the record passed to the constructor is copied in.
        /// </summary>
        private NativeMethods.NetFileData3 fileData;

		internal NetFile3(ref NativeMethods.NetFileData3 fileData)
		{
			this.fileData = fileData;
		}

		public override string ToString()
		{
			// Uses the invariant culture, producing for example "ID: 7 UserName: bob Path:
			// C:\Data\a.txt".
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "ID: {0} UserName: {1} Path: {2}", new object[] { this.Id, this.UserName, this.Path });
		}

		public int Id
		{
			get
			{
				return this.fileData.id;
			}
			set
			{
				this.fileData.id = value;
			}
		}

		public int LocksCount
		{
			get
			{
				return this.fileData.locksCount;
			}
			set
			{
				this.fileData.locksCount = value;
			}
		}

		public string Path
		{
			get
			{
				return this.fileData.path;
			}
			set
			{
				this.fileData.path = value;
			}
		}

		public int Permissions
		{
			get
			{
				return this.fileData.permissions;
			}
			set
			{
				this.fileData.permissions = value;
			}
		}

		public string UserName
		{
			get
			{
				return this.fileData.userName;
			}
			set
			{
				this.fileData.userName = value;
			}
		}
	}
}
