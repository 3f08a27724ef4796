using System;
using System.Security;
using System.Windows.Forms;
using SyroNor.DirectoryMonitor.Plugin.Database.Providers;
using Npgsql;
using ServiceStack.OrmLite;

namespace SyroNor.DirectoryMonitor.Plugin.Database
{
	/// <summary>
	/// Imports Metadata information from a PostgreSQL database.
	/// </summary>
	internal sealed class PostgreSqlProvider : BaseDatabaseProvider
	{
		public PostgreSqlProvider()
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
				return ServerService.FindConfig(564);
			}
		}

		/// <summary>
		/// Creates the connection factory.
		/// </summary>
		/// <param name="withoutDatabase">if set to <c>true</c> the configured database is not used.</param>
		/// <returns>Returns the connection factory.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification = "Postgre database names are lower case.")]
		protected override ServiceStack.Data.IDbConnectionFactory CreateConnectionFactory(bool withoutDatabase)
		{
            // The application name comes from the shared string table, so all three engines report
            // the same name.
            var locations = new NpgsqlConnectionStringBuilder();
			locations.ApplicationName = ServerService.FindConfig(112);
			
			// When withoutDatabase is true no database is set, so the connection goes to the server without
			// the configured database.
			if (!withoutDatabase)
			{
                // The name is lower-cased because PostgreSQL folds unquoted names to lower case.
                locations.Database = DatabaseName.ToLowerInvariant();
			}

			locations.Password = Password;
			locations.Username = UserName;
			// Each boolean setting is stored as an Int32 in the number table, and any non-zero
			// value means true.
			locations.IntegratedSecurity = LineToken.FindConfig(316) != 0;
			locations.Host = Server;
			locations.Port = Port;
            // The stored number is cast straight to the SslMode enum, so it must be one of that
            // enum's values.
            locations.SslMode = (SslMode)LineToken.FindConfig(320);
		    return new OrmLiteConnectionFactory(locations.ToString(), PostgreSqlDialect.Provider, LineToken.FindConfig(324) != 0);
		}

		/// <summary>
		/// Builds the SQL text for the configured database.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities", Justification = "DatabaseName is stripped of comments, spaces and quotes in the base class.")]
		protected override string GetCreateDatabaseSql()
		{
            // The array length and the slot that receives DatabaseName both come from the number
            // table. The slot must fall inside the array, or the assignment throws.
            object[] arguments = Internal.ObjectArrayFactory.Create(LineToken.FindConfig(328));
            arguments[LineToken.FindConfig(332)] = DatabaseName;
            // The format string comes from the string table. Its placeholders must match the array
            // length, or string.Format throws a FormatException.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, ServerService.FindConfig(585), arguments);
		}

		protected override string GetListDatabasesSql()
		{
            return ServerService.FindConfig(626);
		}
	}
}
