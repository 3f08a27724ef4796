// Stand-in for ServiceStack.OrmLite's dialect providers: the SQL that differs between SQL Server, MySQL/MariaDB and
// PostgreSQL (quoting, names, column types, auto-increment, the identity read-back, LIMIT/TOP) and the ADO.NET
// connection each one opens.
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text;
using MySql.Data.MySqlClient;
using Npgsql;

namespace ServiceStack.OrmLite
{
    public interface IOrmLiteDialectProvider
    {
        /// <summary>Text columns hold Unicode (NVARCHAR on SQL Server; the other two store Unicode anyway).</summary>
        bool UseUnicode { get; set; }

        /// <summary>Parameter marker: the parameter name with its prefix.</summary>
        string ParamString { get; }

        DbConnection CreateConnection(string connectionString);

        string GetQuotedTableName(ModelDefinition model);

        string GetQuotedColumnName(string columnName);

        string GetTableNameForLookup(ModelDefinition model);

        string ToCreateTableStatement(ModelDefinition model);

        string[] ToCreateIndexStatements(ModelDefinition model);

        /// <summary>Query of one number: non-zero when the table named by parameter @name exists.</summary>
        string TableExistsSql { get; }

        /// <summary>Turns an INSERT into one that returns the new identity as its single value.</summary>
        string ToSelectIdentitySql(string insertSql, ModelDefinition model);

        /// <summary>Limits a SELECT (which starts "SELECT ") to its first rows.</summary>
        string ToLimitSql(string selectSql, int rows);
    }

    public abstract class OrmLiteDialectProviderBase : IOrmLiteDialectProvider
    {
        public bool UseUnicode { get; set; }

        public virtual string ParamString => "@";

        public abstract DbConnection CreateConnection(string connectionString);

        protected abstract string Quote(string name);

        protected virtual string NamingStrategy(string name) => name;

        public string GetQuotedTableName(ModelDefinition model) => Quote(NamingStrategy(model.Name));

        public string GetQuotedColumnName(string columnName) => Quote(NamingStrategy(columnName));

        public string GetTableNameForLookup(ModelDefinition model) => NamingStrategy(model.Name);

        public abstract string TableExistsSql { get; }

        public abstract string ToSelectIdentitySql(string insertSql, ModelDefinition model);

        public virtual string ToLimitSql(string selectSql, int rows) =>
            string.Concat(selectSql, " LIMIT ", rows.ToString(CultureInfo.InvariantCulture));

        protected abstract string GetColumnType(FieldDefinition field);

        protected abstract string GetAutoIncrementColumn(FieldDefinition field);

        public string ToCreateTableStatement(ModelDefinition model)
        {
            var columns = model.Fields.Select(field =>
            {
                string name = GetQuotedColumnName(field.Name);
                if (field.IsPrimaryKey && field.AutoIncrement)
                    return string.Concat(name, " ", GetAutoIncrementColumn(field));

                return string.Concat(name, " ", GetColumnType(field),
                                     field.IsPrimaryKey ? " PRIMARY KEY" : (field.IsNullable ? " NULL" : " NOT NULL"));
            }).ToList();

            foreach (FieldDefinition field in model.Fields.Where(f => f.References != null))
            {
                ModelDefinition target = ModelDefinition.For(field.References);
                columns.Add(string.Format(CultureInfo.InvariantCulture, "CONSTRAINT {0} FOREIGN KEY ({1}) REFERENCES {2} ({3})",
                    Quote(string.Concat("FK_", model.Name, "_", target.Name, "_", field.Name)),
                    GetQuotedColumnName(field.Name), GetQuotedTableName(target), GetQuotedColumnName(target.PrimaryKey.Name)));
            }

            return string.Format(CultureInfo.InvariantCulture, "CREATE TABLE {0} ({1})", GetQuotedTableName(model), string.Join(", ", columns));
        }

        public string[] ToCreateIndexStatements(ModelDefinition model)
        {
            return model.Fields.Where(f => f.IsIndexed).Select(field => string.Format(CultureInfo.InvariantCulture,
                "CREATE {0}INDEX {1} ON {2} ({3})",
                field.IsUniqueIndex ? "UNIQUE " : string.Empty,
                Quote(NamingStrategy(string.Concat(field.IsUniqueIndex ? "uidx_" : "idx_", model.Name, "_", field.Name)).ToLowerInvariant()),
                GetQuotedTableName(model), GetQuotedColumnName(field.Name))).ToArray();
        }

        /// <summary>The column type shared by the three dialects for the types other than text.</summary>
        protected string GetCommonType(Type type, string boolType, string dateType, string doubleType, string guidType)
        {
            if (type.IsEnum) return "VARCHAR(255)";
            if (type == typeof(long) || type == typeof(ulong) || type == typeof(uint)) return "BIGINT";
            if (type == typeof(int) || type == typeof(ushort)) return "INTEGER";
            if (type == typeof(short) || type == typeof(byte) || type == typeof(sbyte)) return "SMALLINT";
            if (type == typeof(bool)) return boolType;
            if (type == typeof(DateTime) || type == typeof(DateTimeOffset)) return dateType;
            if (type == typeof(double) || type == typeof(float)) return doubleType;
            if (type == typeof(decimal)) return "DECIMAL(38,6)";
            if (type == typeof(Guid)) return guidType;
            return null;
        }
    }

    public sealed class SqlServerOrmLiteDialectProvider : OrmLiteDialectProviderBase
    {
        public override DbConnection CreateConnection(string connectionString) => new SqlConnection(connectionString);

        protected override string Quote(string name) => string.Concat("[", name.Replace("]", "]]"), "]");

        public override string TableExistsSql => "SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @name";

        public override string ToSelectIdentitySql(string insertSql, ModelDefinition model) =>
            string.Concat(insertSql, "; SELECT CAST(SCOPE_IDENTITY() AS BIGINT)");

        public override string ToLimitSql(string selectSql, int rows) =>
            string.Concat("SELECT TOP ", rows.ToString(CultureInfo.InvariantCulture), " ", selectSql.Substring("SELECT ".Length));

        protected override string GetColumnType(FieldDefinition field)
        {
            if (field.FieldType == typeof(string))
            {
                int length = field.StringLength ?? 8000;
                string type = UseUnicode ? "NVARCHAR" : "VARCHAR";
                return length > (UseUnicode ? 4000 : 8000) ? type + "(MAX)" : string.Concat(type, "(", length.ToString(CultureInfo.InvariantCulture), ")");
            }

            return GetCommonType(field.FieldType, "BIT", "DATETIME", "FLOAT", "UNIQUEIDENTIFIER");
        }

        protected override string GetAutoIncrementColumn(FieldDefinition field) =>
            string.Concat(GetColumnType(field), " IDENTITY(1,1) PRIMARY KEY");
    }

    public sealed class MySqlOrmLiteDialectProvider : OrmLiteDialectProviderBase
    {
        public override DbConnection CreateConnection(string connectionString) => new MySqlConnection(connectionString);

        protected override string Quote(string name) => string.Concat("`", name.Replace("`", "``"), "`");

        public override string TableExistsSql => "SELECT COUNT(*) FROM information_schema.tables WHERE table_name = @name AND table_schema = DATABASE()";

        public override string ToSelectIdentitySql(string insertSql, ModelDefinition model) =>
            string.Concat(insertSql, "; SELECT LAST_INSERT_ID()");

        protected override string GetColumnType(FieldDefinition field)
        {
            if (field.FieldType == typeof(string))
            {
                int length = field.StringLength ?? 255;
                return length > 16383 ? "LONGTEXT" : string.Concat("VARCHAR(", length.ToString(CultureInfo.InvariantCulture), ")");
            }

            return GetCommonType(field.FieldType, "TINYINT(1)", "DATETIME", "DOUBLE", "CHAR(36)");
        }

        protected override string GetAutoIncrementColumn(FieldDefinition field) =>
            string.Concat(GetColumnType(field), " PRIMARY KEY AUTO_INCREMENT");
    }

    public sealed class PostgreSqlOrmLiteDialectProvider : OrmLiteDialectProviderBase
    {
        public override DbConnection CreateConnection(string connectionString) => new NpgsqlConnection(connectionString);

        protected override string Quote(string name) => string.Concat("\"", name.Replace("\"", "\"\""), "\"");

        /// <summary>As OrmLite's PostgreSQL naming: lower case with an underscore before each inner capital
        /// (TrackingInfo is tracking_info, IpAddress1 is ip_address1).</summary>
        protected override string NamingStrategy(string name)
        {
            var text = new StringBuilder(name.Length + 8);
            for (int i = 0; i < name.Length; i++)
            {
                char c = name[i];
                if (char.IsUpper(c) && i > 0 && name[i - 1] != '_')
                    text.Append('_');
                text.Append(char.ToLowerInvariant(c));
            }

            return text.ToString();
        }

        public override string TableExistsSql => "SELECT COUNT(*) FROM information_schema.tables WHERE table_name = @name AND table_schema = current_schema()";

        public override string ToSelectIdentitySql(string insertSql, ModelDefinition model) =>
            string.Concat(insertSql, " RETURNING ", GetQuotedColumnName(model.PrimaryKey.Name));

        protected override string GetColumnType(FieldDefinition field)
        {
            if (field.FieldType == typeof(string))
                return field.StringLength.HasValue && field.StringLength.Value < StringLengthAttributeMax
                    ? string.Concat("VARCHAR(", field.StringLength.Value.ToString(CultureInfo.InvariantCulture), ")")
                    : "TEXT";

            return GetCommonType(field.FieldType, "BOOLEAN", "TIMESTAMP", "DOUBLE PRECISION", "UUID");
        }

        private const int StringLengthAttributeMax = 10485760;

        protected override string GetAutoIncrementColumn(FieldDefinition field) =>
            (field.FieldType == typeof(long) ? "BIGSERIAL" : "SERIAL") + " PRIMARY KEY";
    }

    public static class SqlServerDialect
    {
        public static IOrmLiteDialectProvider Provider { get; } = new SqlServerOrmLiteDialectProvider();
    }

    public static class MySqlDialect
    {
        public static IOrmLiteDialectProvider Provider { get; } = new MySqlOrmLiteDialectProvider();
    }

    public static class PostgreSqlDialect
    {
        public static IOrmLiteDialectProvider Provider { get; } = new PostgreSqlOrmLiteDialectProvider();
    }
}
