using System.Data.SqlClient;
using System.Globalization;
using SyroNor.DirectoryMonitor.Plugin.Database.Providers;
using ServiceStack.OrmLite;

namespace SyroNor.DirectoryMonitor.Plugin.Database
{
    /// <summary>
    /// Imports Metadata information from a SQL Server database.
    /// </summary>
    internal sealed class SqlServerProvider : BaseDatabaseProvider
    {
        public SqlServerProvider()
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
                return ServerService.FindConfig(2191);
            }
        }

        /// <summary>
        /// Creates the connection factory.
        /// </summary>
        /// <param name="withoutDatabase">if set to <c>true</c> the configured database is not used.</param>
        /// <returns>Returns the connection factory.</returns>
        protected override ServiceStack.Data.IDbConnectionFactory CreateConnectionFactory(bool withoutDatabase)
        {
            var locations = new SqlConnectionStringBuilder();
            locations.ApplicationName = ServerService.FindConfig(112);

            // When withoutDatabase is true, the initial catalog comes from the string table instead of the
            // configured database.
            locations.InitialCatalog = withoutDatabase ? ServerService.FindConfig(2218) : DatabaseName;
			// A port suffix is appended to the server only when Port is above the stored
			// threshold. Otherwise the server name is used without a port.
			locations.DataSource = Internal.TwoStringConcatenation.Concat(Server, Port > LineToken.FindConfig(508) ? Internal.TwoStringConcatenation.Concat(ServerService.FindConfig(2231), Port.ToString(CultureInfo.InvariantCulture)) : string.Empty);
            locations.MultipleActiveResultSets = LineToken.FindConfig(512) != 0;
            locations.Pooling = LineToken.FindConfig(516) != 0;

            // An explicit login is used only when both the user name and the password are
            // non-empty.
            if (!string.IsNullOrEmpty(UserName) && !string.IsNullOrEmpty(Password))
            {
                locations.Password = Password;
                locations.UserID = UserName;
                locations.IntegratedSecurity = LineToken.FindConfig(520) != 0;
            }
            else
            {
				// Without both credentials, the integrated-security flag is taken from a separate
				// table entry.
				locations.IntegratedSecurity = LineToken.FindConfig(524) != 0;
			}

		    // The last argument is OrmLite's auto-dispose-connection flag, read from the number
		    // table.
		    return new OrmLiteConnectionFactory(locations.ToString(), SqlServerDialect.Provider, LineToken.FindConfig(528) != 0);
		}

        /// <summary>
        /// Builds the SQL text for the configured database.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities", Justification = "DatabaseName is stripped of comments, spaces and quotes in the base class.")]
        protected override string GetCreateDatabaseSql()
        {
            // The slot index must lie within the array length held in the number table, or the
            // assignment throws.
            object[] arguments = Internal.ObjectArrayFactory.Create(LineToken.FindConfig(532));
            arguments[LineToken.FindConfig(536)] = DatabaseName;
            return string.Format(CultureInfo.InvariantCulture, ServerService.FindConfig(2234), arguments);
        }

        protected override string GetListDatabasesSql()
        {
            return ServerService.FindConfig(2410);
        }
    }
}
