/*
 * Wraps one level 502 session record copied from the server's buffer and exposes its fields as
 * read/write properties. The setters alter only this copy.
 */
namespace SyroNor.Core.Monitoring.NetworkEnumerators
{
	using SyroNor.Core.Monitoring.Helpers;

    internal class NetSession502
    {
        private NativeMethods.NetSessionData502 sessionData;

		internal NetSession502(ref NativeMethods.NetSessionData502 sessionData)
		{
			this.sessionData = sessionData;
		}

		public uint ActiveTime
		{
			get
			{
				return this.sessionData.activeTime;
			}
			set
			{
				this.sessionData.activeTime = value;
			}
		}

		public string ClientType
		{
			get
			{
				return this.sessionData.clientType;
			}
			set
			{
				this.sessionData.clientType = value;
			}
		}

		/// <summary>
		/// Client computer name as the server reports it; the user detection resolves it through
		/// DNS before showing it.
		/// </summary>
		public string ComputerName
		{
			get
			{
				return this.sessionData.computerName;
			}
			set
			{
				this.sessionData.computerName = value;
			}
		}

		/// <summary>
		/// Seconds since the session was last used. The user detection treats the sessions with the
		/// lowest value as the likeliest editors.
		/// </summary>
		public uint IdleTime
		{
			get
			{
				return this.sessionData.idleTime;
			}
			set
			{
				this.sessionData.idleTime = value;
			}
		}

		public uint OpenedObjectsCount
		{
			get
			{
				return this.sessionData.openedObjectsCount;
			}
			set
			{
				this.sessionData.openedObjectsCount = value;
			}
		}

		public string TransportName
		{
			get
			{
				return this.sessionData.transportName;
			}
			set
			{
				this.sessionData.transportName = value;
			}
		}

		public uint UserFlags
		{
			get
			{
				return this.sessionData.userFlags;
			}
			set
			{
				this.sessionData.userFlags = value;
			}
		}

		public string UserName
		{
			get
			{
				return this.sessionData.userName;
			}
			set
			{
				this.sessionData.userName = value;
			}
		}
	}
}
