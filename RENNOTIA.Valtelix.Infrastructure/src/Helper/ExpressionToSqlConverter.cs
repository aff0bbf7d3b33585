/*
 * Turns a boolean lambda into a WHERE clause plus its parameter map using SqlVisitor. A condition
 * that reduces to 1=1 gives an empty clause, and a null lambda gives empty SQL with null
 * parameters.
 */
using System.Linq.Expressions;

namespace RENNOTIA.Valtelix.Infrastructure.Helper
{
    public static class ExpressionToSqlConverter
    {
        public static (string Sql, Dictionary<string, object> Parameters)
            Convert<T>(Expression<Func<T, bool>> expression, Dictionary<string, string>? aliasMap = null)
        {

            if (expression == null)
                return new("", null);

            var visitor = new SqlVisitor(aliasMap ?? new Dictionary<string, string>());
            visitor.Visit(expression);
            var whereClause = visitor.ToSql();
            if (whereClause == "1=1" || whereClause == "(1=1)")
                return ("", visitor.Parameters);
            return ("WHERE " + whereClause, visitor.Parameters);
        }
    }


}
