// Stand-in for ServiceStack.OrmLite's SqlExpression<T> (From<T>().Where(...).OrderByDescending(...).Limit(n)): a
// SELECT of one table whose conditions become parameters. Conditions are comparisons of a column with a value
// (==, !=), joined with && and ||.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;

namespace ServiceStack.OrmLite
{
    public class SqlExpression<T>
    {
        private readonly List<string> orderBy = new List<string>();
        private string where;
        private int? rows;

        public SqlExpression(IOrmLiteDialectProvider dialectProvider)
        {
            DialectProvider = dialectProvider ?? throw new ArgumentNullException(nameof(dialectProvider));
            ModelDef = ModelDefinition.For(typeof(T));
            Params = new List<KeyValuePair<string, object>>();
        }

        public IOrmLiteDialectProvider DialectProvider { get; }

        public ModelDefinition ModelDef { get; }

        /// <summary>Parameter names (without prefix) and values of the conditions.</summary>
        public List<KeyValuePair<string, object>> Params { get; }

        public SqlExpression<T> Where(Expression<Func<T, bool>> predicate)
        {
            string condition = Visit(predicate.Body);
            where = where == null ? condition : string.Concat("(", where, ") AND (", condition, ")");
            return this;
        }

        public SqlExpression<T> OrderByDescending<TKey>(Expression<Func<T, TKey>> keySelector)
        {
            orderBy.Add(string.Concat(ColumnOf(keySelector.Body), " DESC"));
            return this;
        }

        public SqlExpression<T> Limit(int rows)
        {
            this.rows = rows;
            return this;
        }

        public string ToSelectStatement() => ToSelectStatement(string.Join(", ", ModelDef.Fields.Select(f => DialectProvider.GetQuotedColumnName(f.Name))));

        internal string ToSelectStatement(string selectList)
        {
            string sql = string.Concat("SELECT ", selectList, " FROM ", DialectProvider.GetQuotedTableName(ModelDef));
            if (where != null)
                sql = string.Concat(sql, " WHERE ", where);
            if (orderBy.Count > 0)
                sql = string.Concat(sql, " ORDER BY ", string.Join(", ", orderBy));
            return rows.HasValue ? DialectProvider.ToLimitSql(sql, rows.Value) : sql;
        }

        private string Visit(Expression expression)
        {
            expression = StripConvert(expression);
            switch (expression.NodeType)
            {
                case ExpressionType.AndAlso:
                case ExpressionType.OrElse:
                    var logical = (BinaryExpression)expression;
                    return string.Format(CultureInfo.InvariantCulture, "({0}) {1} ({2})", Visit(logical.Left),
                        expression.NodeType == ExpressionType.AndAlso ? "AND" : "OR", Visit(logical.Right));
                case ExpressionType.Equal:
                case ExpressionType.NotEqual:
                    var comparison = (BinaryExpression)expression;
                    bool columnLeft = IsColumn(comparison.Left);
                    Expression column = columnLeft ? comparison.Left : comparison.Right;
                    Expression value = columnLeft ? comparison.Right : comparison.Left;
                    if (!IsColumn(column))
                        throw new NotSupportedException("A condition compares a column of " + typeof(T).Name + " with a value: " + expression);

                    bool equal = expression.NodeType == ExpressionType.Equal;
                    object argument = Evaluate(value);
                    if (argument == null)
                        return string.Concat(ColumnOf(column), equal ? " IS NULL" : " IS NOT NULL");

                    string name = "p" + Params.Count.ToString(CultureInfo.InvariantCulture);
                    Params.Add(new KeyValuePair<string, object>(name, argument));
                    return string.Concat(ColumnOf(column), equal ? " = " : " <> ", DialectProvider.ParamString, name);
                default:
                    if (IsColumn(expression) && expression.Type == typeof(bool))
                        return Visit(Expression.Equal(expression, Expression.Constant(true)));
                    throw new NotSupportedException("Condition not supported: " + expression);
            }
        }

        private static Expression StripConvert(Expression expression)
        {
            while (expression.NodeType == ExpressionType.Convert || expression.NodeType == ExpressionType.ConvertChecked)
                expression = ((UnaryExpression)expression).Operand;
            return expression;
        }

        private static bool IsColumn(Expression expression) =>
            StripConvert(expression) is MemberExpression member && member.Expression is ParameterExpression;

        private string ColumnOf(Expression expression)
        {
            var member = StripConvert(expression) as MemberExpression;
            FieldDefinition field = member == null ? null : ModelDef.GetField(member.Member.Name);
            if (field == null)
                throw new NotSupportedException("Not a column of " + typeof(T).Name + ": " + expression);
            return DialectProvider.GetQuotedColumnName(field.Name);
        }

        private static object Evaluate(Expression expression)
        {
            expression = StripConvert(expression);
            if (expression is ConstantExpression constant)
                return constant.Value;
            return Expression.Lambda(expression).Compile().DynamicInvoke();
        }
    }
}
