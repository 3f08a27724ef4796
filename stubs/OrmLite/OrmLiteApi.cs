// Stand-in for ServiceStack.OrmLite's extension methods on IDbConnection that the Database plugin calls:
// GetDialectProvider, OpenTransaction, CreateTableIfNotExists, Insert, Save, Single, Exists, From, Column and
// ExecuteSql. Values always travel as parameters; the SQL text holds only quoted table and column names.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;

namespace ServiceStack.OrmLite
{
    public static class OrmLiteApi
    {
        public static IOrmLiteDialectProvider GetDialectProvider(this IDbConnection db)
        {
            return (db as OrmLiteConnection)?.DialectProvider ?? OrmLiteConfig.DialectProvider
                   ?? throw new InvalidOperationException("No OrmLite dialect provider is set for this connection.");
        }

        public static IDbTransaction OpenTransaction(this IDbConnection db, IsolationLevel isolationLevel) => db.BeginTransaction(isolationLevel);

        /// <summary>Runs a statement; returns the number of rows it changed.</summary>
        public static int ExecuteSql(this IDbConnection db, string sql)
        {
            using (IDbCommand command = CreateCommand(db, sql, null))
                return command.ExecuteNonQuery();
        }

        /// <summary>The first column of every row of a query.</summary>
        public static List<T> Column<T>(this IDbConnection db, string sql)
        {
            var values = new List<T>();
            using (IDbCommand command = CreateCommand(db, sql, null))
            using (IDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                    values.Add((T)ConvertValue(reader.GetValue(0), typeof(T)));
            }

            return values;
        }

        public static SqlExpression<T> From<T>(this IDbConnection db) => new SqlExpression<T>(db.GetDialectProvider());

        /// <summary>Creates the table of <typeparamref name="T"/> with its foreign keys and indexes unless it exists;
        /// true when it was created.</summary>
        public static bool CreateTableIfNotExists<T>(this IDbConnection db)
        {
            IOrmLiteDialectProvider dialect = db.GetDialectProvider();
            ModelDefinition model = ModelDefinition.For(typeof(T));

            var name = new[] { new KeyValuePair<string, object>("name", dialect.GetTableNameForLookup(model)) };
            using (IDbCommand command = CreateCommand(db, dialect.TableExistsSql, name))
            {
                if (Convert.ToInt64(command.ExecuteScalar(), CultureInfo.InvariantCulture) > 0)
                    return false;
            }

            db.ExecuteSql(dialect.ToCreateTableStatement(model));
            foreach (string indexSql in dialect.ToCreateIndexStatements(model))
                db.ExecuteSql(indexSql);
            return true;
        }

        /// <summary>Inserts a row (an auto-increment key is left to the database). With selectIdentity the new key is
        /// returned (the object is not changed), otherwise the number of rows inserted.</summary>
        public static long Insert<T>(this IDbConnection db, T obj, bool selectIdentity = false)
        {
            IOrmLiteDialectProvider dialect = db.GetDialectProvider();
            ModelDefinition model = ModelDefinition.For(typeof(T));
            string sql = InsertSql(dialect, model, obj, out List<KeyValuePair<string, object>> parameters);

            if (!selectIdentity)
            {
                using (IDbCommand command = CreateCommand(db, sql, parameters))
                    return command.ExecuteNonQuery();
            }

            using (IDbCommand command = CreateCommand(db, dialect.ToSelectIdentitySql(sql, model), parameters))
                return Convert.ToInt64(command.ExecuteScalar(), CultureInfo.InvariantCulture);
        }

        /// <summary>Inserts the row, or updates it when a row with its key exists; an auto-increment key left at its
        /// default is filled in from the database. True when a row was inserted. The models here have no child
        /// references, so <paramref name="references"/> changes nothing.</summary>
        public static bool Save<T>(this IDbConnection db, T obj, bool references = false)
        {
            IOrmLiteDialectProvider dialect = db.GetDialectProvider();
            ModelDefinition model = ModelDefinition.For(typeof(T));
            FieldDefinition key = model.PrimaryKey;
            object keyValue = key.GetValue(obj);

            if (key.AutoIncrement && IsDefault(keyValue, key.FieldType))
            {
                key.SetValue(obj, ConvertValue(db.Insert(obj, true), key.Property.PropertyType));
                return true;
            }

            var keyParameter = new List<KeyValuePair<string, object>> { new KeyValuePair<string, object>("key", keyValue) };
            string keyCondition = string.Concat(dialect.GetQuotedColumnName(key.Name), " = ", dialect.ParamString, "key");
            using (IDbCommand command = CreateCommand(db, dialect.ToLimitSql(string.Concat("SELECT 1 FROM ", dialect.GetQuotedTableName(model), " WHERE ", keyCondition), 1), keyParameter))
            {
                if (command.ExecuteScalar() == null)
                {
                    string sql = InsertSql(dialect, model, obj, out List<KeyValuePair<string, object>> parameters, includeKey: true);
                    using (IDbCommand insert = CreateCommand(db, sql, parameters))
                        insert.ExecuteNonQuery();
                    return true;
                }
            }

            var updateParameters = new List<KeyValuePair<string, object>>(keyParameter);
            var assignments = new List<string>();
            foreach (FieldDefinition field in model.Fields.Where(f => f != key))
            {
                string name = "p" + updateParameters.Count.ToString(CultureInfo.InvariantCulture);
                updateParameters.Add(new KeyValuePair<string, object>(name, field.GetValue(obj)));
                assignments.Add(string.Concat(dialect.GetQuotedColumnName(field.Name), " = ", dialect.ParamString, name));
            }

            using (IDbCommand update = CreateCommand(db, string.Concat("UPDATE ", dialect.GetQuotedTableName(model), " SET ", string.Join(", ", assignments), " WHERE ", keyCondition), updateParameters))
                update.ExecuteNonQuery();
            return false;
        }

        /// <summary>The first row matching the condition, or null.</summary>
        public static T Single<T>(this IDbConnection db, Expression<Func<T, bool>> predicate)
        {
            return db.Single(db.From<T>().Where(predicate).Limit(1));
        }

        /// <summary>The first row of the query, or null.</summary>
        public static T Single<T>(this IDbConnection db, SqlExpression<T> expression)
        {
            using (IDbCommand command = CreateCommand(db, expression.ToSelectStatement(), expression.Params))
            using (IDataReader reader = command.ExecuteReader())
            {
                return reader.Read() ? ReadRow<T>(reader, expression.ModelDef) : default(T);
            }
        }

        public static bool Exists<T>(this IDbConnection db, Expression<Func<T, bool>> predicate)
        {
            SqlExpression<T> expression = db.From<T>().Where(predicate).Limit(1);
            using (IDbCommand command = CreateCommand(db, expression.ToSelectStatement("1"), expression.Params))
                return command.ExecuteScalar() != null;
        }

        private static string InsertSql<T>(IOrmLiteDialectProvider dialect, ModelDefinition model, T obj, out List<KeyValuePair<string, object>> parameters, bool includeKey = false)
        {
            parameters = new List<KeyValuePair<string, object>>();
            var columns = new List<string>();
            foreach (FieldDefinition field in model.Fields.Where(f => includeKey || !(f.IsPrimaryKey && f.AutoIncrement)))
            {
                parameters.Add(new KeyValuePair<string, object>("p" + parameters.Count.ToString(CultureInfo.InvariantCulture), field.GetValue(obj)));
                columns.Add(dialect.GetQuotedColumnName(field.Name));
            }

            return string.Format(CultureInfo.InvariantCulture, "INSERT INTO {0} ({1}) VALUES ({2})", dialect.GetQuotedTableName(model),
                string.Join(", ", columns), string.Join(", ", parameters.Select(p => dialect.ParamString + p.Key)));
        }

        private static IDbCommand CreateCommand(IDbConnection db, string sql, IEnumerable<KeyValuePair<string, object>> parameters)
        {
            IDbCommand command = db.CreateCommand();
            command.CommandText = sql;
            if (parameters != null)
            {
                IOrmLiteDialectProvider dialect = db.GetDialectProvider();
                foreach (KeyValuePair<string, object> parameter in parameters)
                {
                    IDbDataParameter dbParameter = command.CreateParameter();
                    dbParameter.ParameterName = dialect.ParamString + parameter.Key;
                    object value = parameter.Value;
                    if (value is Enum)
                        value = value.ToString();
                    dbParameter.Value = value ?? DBNull.Value;
                    command.Parameters.Add(dbParameter);
                }
            }

            return command;
        }

        /// <summary>Reads a row of <see cref="SqlExpression{T}.ToSelectStatement()"/>, which lists the model's columns in
        /// order.</summary>
        private static T ReadRow<T>(IDataReader reader, ModelDefinition model)
        {
            var row = (T)Activator.CreateInstance(typeof(T), true);
            for (int i = 0; i < model.Fields.Count; i++)
                model.Fields[i].SetValue(row, ConvertValue(reader.GetValue(i), model.Fields[i].Property.PropertyType));

            return row;
        }

        private static bool IsDefault(object value, Type type) =>
            value == null || (type.IsValueType && value.Equals(Activator.CreateInstance(type)));

        private static object ConvertValue(object value, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || value is DBNull)
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            if (target.IsInstanceOfType(value))
                return value;
            if (target.IsEnum)
                return value is string text ? Enum.Parse(target, text, true) : Enum.ToObject(target, value);
            if (target == typeof(Guid))
                return value is byte[] bytes ? new Guid(bytes) : Guid.Parse(value.ToString());
            if (target == typeof(string))
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
    }
}
