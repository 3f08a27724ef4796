/*
 * Wraps one level 2 share record copied from the API buffer and exposes its fields as read/write
 * properties. The setters change only this copy.
 */
namespace SyroNor.Core.Monitoring.NetworkEnumerators
{
	using SyroNor.Core.Monitoring.Helpers;
    using System;

    internal class NetShare2
    {
        private NativeMethods.NetShareData2 data;
		
		internal NetShare2(ref NativeMethods.NetShareData2 data)
		{
			this.data = data;
		}

		public override string ToString()
		{
			// Uses the invariant culture, producing for example "ShareName: data Path: C:\Data
			// Current User Count: 2".
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "ShareName: {0} Path: {1} Current User Count: {2}", new object[] { this.ShareName, this.Path, this.CurrentUsers });
		}

		public string ShareName
		{
			get
			{
				return this.data.netName;
			}
			set
			{
				this.data.netName = value;
			}
		}

		public int Type
		{
			get
			{
				return this.data.type;
			}
			set
			{
				this.data.type = value;
			}
		}

		public string Remark
		{
			get
			{
				return this.data.remark;
			}
			set
			{
				this.data.remark = value;
			}
		}

		public int Permissions
		{
			get
			{
				return this.data.permissions;
			}
			set
			{
				this.data.permissions = value;
			}
		}

		public int MaxUsers
		{
			get
			{
				return this.data.maxUsers;
			}
			set
			{
				this.data.maxUsers = value;
			}
		}

		/// <summary>
		/// Number of connections currently open on the share. The user detection drops any share
		/// where this is zero.
		/// </summary>
		public int CurrentUsers
		{
			get
			{
				return this.data.currentUsers;
			}
			set
			{
				this.data.currentUsers = value;
			}
		}

		/// <summary>
		/// Local directory behind the share, which the user detection compares with open-file paths
		/// when narrowing.
		/// </summary>
		public string Path
		{
			get
			{
				return this.data.path;
			}
			set
			{
				this.data.path = value;
			}
		}

		public string Password
		{
			get
			{
				return this.data.password;
			}
			set
			{
				this.data.password = value;
			}
		}
	}
}
