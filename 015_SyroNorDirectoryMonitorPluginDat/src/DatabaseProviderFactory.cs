using SyroNor.DirectoryMonitor.Plugin.Database.Providers;

namespace SyroNor.DirectoryMonitor.Plugin.Database
{
	/// <summary>
	/// Creates a new instance of the database connectivity manager.
	/// </summary>
    internal static class DatabaseProviderFactory
	{
		/// <summary>
		/// Gets the database connectivity manager.
		/// </summary>
        /// <param name="type">Type of the database.</param>
        /// <param name="databaseName">The database name.</param>
        /// <param name="server">Name of the computer or IP address.</param>
        /// <param name="port">The TCP Port Number.</param>
        /// <param name="userName">The login name.</param>
        /// <param name="password">The login password.</param>
        /// <param name="tracking">The tracking setting of the provider.</param>
        /// <returns>Instance of an object that adheres to the <see cref="IDatabaseProvider" /> interface.</returns>
        public static IDatabaseProvider GetProvider(DatabaseType type, string databaseName, string server, int port, string userName, string password, bool tracking)
		{
			// All supported providers derive from BaseDatabaseProvider, so the settings below are applied the same
			// way for each.
			BaseDatabaseProvider returnValue;

			switch (type)
			{
				// The named-pipe and TCP/IP variants of an engine share one provider class.
				case DatabaseType.SqlServerNamedPipe:
				case DatabaseType.SqlServerTcpIp:
					returnValue = new SqlServerProvider();
						break;
				case DatabaseType.MySqlNamedPipe:
				case DatabaseType.MySqlTcpIp:
					returnValue = new MySqlProvider();
					break;
				case DatabaseType.PostgreTcpIp:
					returnValue = new PostgreSqlProvider();
					break;
				default:
					// An unsupported type returns null instead of throwing, and callers must check
					// for this.
					return null;
			}

			returnValue.DatabaseName = databaseName;
			returnValue.Server = server;
			returnValue.Port = port;
			returnValue.UserName = userName;
			returnValue.Password = password;
			returnValue.Tracking = tracking;
			return returnValue;
		}

		/// <summary>
		/// Gets the default port for this type of database.
		/// </summary>
		/// <param name="databaseType">Type of the database.</param>
		/// <returns>Returns the default port for this database type.</returns>
        public static string GetAdminUserName(DatabaseType databaseType)
		{
			switch (databaseType)
			{
				case DatabaseType.SqlServerNamedPipe:
				case DatabaseType.SqlServerTcpIp: return ServerService.FindConfig(1662);
				case DatabaseType.MySqlNamedPipe:
				case DatabaseType.MySqlTcpIp: return ServerService.FindConfig(1667);
				case DatabaseType.PostgreTcpIp: return ServerService.FindConfig(1676);
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Gets the numeric setting for a type of database.
		/// </summary>
		/// <param name="databaseType">Type of the database.</param>
		/// <returns>Returns the numeric setting for this database type.</returns>
        public static int GetDefaultPort(DatabaseType databaseType)
        {
			// The database type is shifted by a stored base, so the case labels are offsets from
			// that base. Offset 1 and any unlisted type fall through to the default value.
			switch ((int)databaseType - LineToken.FindConfig(488))
			{
				case 0: return LineToken.FindConfig(492);
				case 2: return LineToken.FindConfig(496);
				case 3: return LineToken.FindConfig(500);
				default:
					return LineToken.FindConfig(504);
			}
		}
	}
}
