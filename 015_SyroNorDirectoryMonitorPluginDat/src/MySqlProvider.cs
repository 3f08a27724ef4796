using System;
using System.Data.Common;
using System.Globalization;
using MySql.Data.MySqlClient;
using SyroNor.DirectoryMonitor.Plugin.Database.Providers;
using ServiceStack.OrmLite;

namespace SyroNor.DirectoryMonitor.Plugin.Database
{
    /// <summary>
    /// Imports Metadata information from a MySQL database.
    /// </summary>
    internal sealed class MySqlProvider : BaseDatabaseProvider
    {
        public MySqlProvider()
        {
        }

        /// <summary>
        /// Gets the provider's display text.
        /// </summary>
        /// <value>The display text.</value>
        public override string DisplayName
        {
            get
            {
                return ServerService.FindConfig(2608);
            }
        }

        /// <summary>
        /// Creates the connection factory.
        /// </summary>
        /// <param name="withoutDatabase">if set to <c>true</c> the configured database is not used.</param>
        /// <returns>Returns the connection factory.</returns>
        protected override ServiceStack.Data.IDbConnectionFactory CreateConnectionFactory(bool withoutDatabase)
        {
            var locations = new MySqlConnectionStringBuilder();

			// Should we include the database name?
			if (!withoutDatabase)
			{
				locations.Database = DatabaseName;
			}

		    locations.Password = Password;
			locations.UserID = UserName;
			// The driver refuses this setting, even when false, outside Windows; it is only set
			// when it asks for Windows authentication.
			if (LineToken.FindConfig(540) != 0)
				locations.IntegratedSecurity = true;
			locations.Server = Server;
			// Convert.ToUInt32 throws OverflowException for a negative Port.
			locations.Port = Convert.ToUInt32(Port);
            // The stored number must be a valid MySqlSslMode value.
            locations.SslMode = (MySqlSslMode)LineToken.FindConfig(544);
            locations.Pooling = LineToken.FindConfig(548) != 0;
		    return new OrmLiteConnectionFactory(locations.ToString(), MySqlDialect.Provider, LineToken.FindConfig(552) != 0);
		}

        /// <summary>
        /// Builds the SQL text for the configured database.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities", Justification = "DatabaseName is stripped of comments, spaces and quotes in the base class.")]
        protected override string GetCreateDatabaseSql()
        {
            // The array length and the DatabaseName slot come from the number table, and the
            // format string must have matching placeholders.
            object[] arguments = Internal.ObjectArrayFactory.Create(LineToken.FindConfig(556));
            arguments[LineToken.FindConfig(560)] = DatabaseName;
            return string.Format(CultureInfo.InvariantCulture, ServerService.FindConfig(2619), arguments);
        }

        protected override string GetListDatabasesSql()
        {
            return ServerService.FindConfig(2688);
        }
    }
}
