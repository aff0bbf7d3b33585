/*
 * Translates a boolean expression tree into a SQL condition string by a post-order walk. Each
 * handled node pushes one SQL fragment on a shared stack, and a parent node pops its children's
 * fragments and pushes the combined text. Captured values and non-boolean constants become
 * numbered parameters @p0, @p1 and so on, kept in Parameters. Member access on the lambda
 * parameter becomes alias.Column, with the alias looked up by the parameter's type name. ToSql is
 * read after Visit.
 */
using System.Linq.Expressions;

namespace RENNOTIA.Valtelix.Infrastructure.Helper
{
    public class SqlExpressionVisitor : ExpressionVisitor
    {
        /// <summary>
        /// Holds the fragments of visited subtrees; once the lambda is visited, the whole condition
        /// is the top entry.
        /// </summary>
        private readonly Stack<string> _stack = new();
        private readonly Dictionary<string, object> _parameters = new();
        private readonly Dictionary<string, string> _aliasMap;
        /// <summary>
        /// Shared counter for parameter names, so each value in one visit gets a distinct name.
        /// </summary>
        private int _paramIndex;

        public SqlExpressionVisitor(Dictionary<string, string> aliasMap)
        {
            _aliasMap = aliasMap;
        }

        public Dictionary<string, object> Parameters => _parameters;

        /// <summary>
        /// Pops the result, so a second call does not return it again.
        /// </summary>
        public string ToSql() => _stack.Count > 0 ? _stack.Pop() : string.Empty;

        protected override Expression VisitBinary(BinaryExpression node)
        {
            // Both sides are visited first, left before right, so parameter numbers follow source
            // order; e.g. x.A == p.B && x.C > 5 gives ((t.A = @p0) AND (t.C > @p1)).
            Visit(node.Left);
            var left = _stack.Pop();

            Visit(node.Right);
            var right = _stack.Pop();

            string op;
            switch (node.NodeType)
            {
                case ExpressionType.Equal: op = "="; break;
                case ExpressionType.NotEqual: op = "<>"; break;
                case ExpressionType.GreaterThan: op = ">"; break;
                case ExpressionType.LessThan: op = "<"; break;
                case ExpressionType.GreaterThanOrEqual: op = ">="; break;
                case ExpressionType.LessThanOrEqual: op = "<="; break;
                case ExpressionType.AndAlso: op = "AND"; break;
                case ExpressionType.OrElse: op = "OR"; break;
                // Any other binary node, such as arithmetic, throws NotSupportedException.
                default: throw new NotSupportedException($"Unsupported node type: {node.NodeType}");
            }

            // Comparisons use the bare column of a boolean member rather than its condition form.
            if (op != "AND" && op != "OR")
            {
                // Example: x.IsActive == flag would otherwise read ((t.IsActive = 1) = @p0);
                // AsValue turns the left side back into t.IsActive.
                left = AsValue(node.Left, left);
                right = AsValue(node.Right, right);
            }

            // Equality with a null value becomes IS NULL / IS NOT NULL.
            if ((op == "=" || op == "<>") && (IsNullParameter(right) || IsNullParameter(left)))
            {
                // IsNullParameter only sees values already registered by VisitMember or
                // VisitConstant, so both x.Name == null and a captured null land here.
                var operand = IsNullParameter(right) ? left : right;
                _stack.Push($"({operand} IS {(op == "=" ? "NULL" : "NOT NULL")})");
                return node;
            }

            _stack.Push($"({left} {op} {right})");
            return node;
        }

        protected override Expression VisitUnary(UnaryExpression node)
        {
            // Other unary nodes, such as Convert, go to the base visitor, which visits the
            // operand, so the operand's fragment stands as this node's result.
            if (node.NodeType == ExpressionType.Not && node.Type == typeof(bool))
            {
                Visit(node.Operand);
                _stack.Push($"(NOT {_stack.Pop()})");
                return node;
            }

            return base.VisitUnary(node);
        }

        protected override Expression VisitMember(MemberExpression node)
        {
            // Example: with alias map {Order: o}, x.Name gives o.Name; without a matching entry
            // the type name itself is used.
            if (node.Expression != null && node.Expression.NodeType == ExpressionType.Parameter)
            {
                // نام جدول یا پراپرتی
                var alias = ResolveAlias(node.Expression.Type.Name);
                // A boolean column is pushed in condition form so it can stand alone.
                _stack.Push(node.Type == typeof(bool) ? $"({alias}.{node.Member.Name} = 1)" : $"{alias}.{node.Member.Name}");
                return node;
            }

            // The member of a captured object or constant is evaluated now and sent as a parameter
            // rather than written into the SQL.
            if (node.Expression != null && (node.Expression.NodeType == ExpressionType.MemberAccess || node.Expression.NodeType == ExpressionType.Constant))
            {
                // استخراج مقدار (مثل ID = filter.PartyId)
                var value = GetValue(node);
                var paramName = $"@p{_paramIndex++}";
                _parameters[paramName] = value;
                _stack.Push(paramName);
                return node;
            }

            // Static members have no owner expression and end here.
            throw new NotSupportedException($"Unsupported member access: {node}");
        }

        protected override Expression VisitConstant(ConstantExpression node)
        {
            // Bool constants stand as the predicates 1=1 or 1=0, so x => true or a literal false
            // can be a whole condition; other constants, null included, become parameters.
            if (node.Type == typeof(bool) && (bool)node.Value!)
            {
                _stack.Push("1=1");
                return node;
            }
            if (node.Type == typeof(bool) && !(bool)node.Value!)
            {
                _stack.Push("1=0");
                return node;
            }

            var param = $"@p{_paramIndex++}";
            _parameters[param] = node.Value;
            _stack.Push(param);
            return node;
        }

        protected override Expression VisitMethodCall(MethodCallExpression node)
        {
            if (node.Method.Name == "Contains")
            {
                // Case 1: x.Code.Contains("abc") → LIKE
                if (node.Object?.Type == typeof(string))
                {
                    Visit(node.Object);
                    var left = _stack.Pop();

                    Visit(node.Arguments[0]);
                    var right = _stack.Pop();

                    // Example: x.Code.Contains(s) gives t.Code LIKE '%' + @p0 + '%'.
                    _stack.Push($"{left} LIKE '%' + {right} + '%'");
                    return node;
                }

                // Case 2: list.Contains(x.Id) → IN
                if (node.Object is ConstantExpression or MemberExpression { Expression: not ParameterExpression })
                {
                    Visit(node.Arguments[0]);
                    var column = _stack.Pop();

                    // The collection is evaluated once, and each element gets its own parameter;
                    // e.g. ids {3, 7} gives t.Id IN (@p0, @p1).
                    var value = GetValue(node.Object!) as System.Collections.IEnumerable; // لیست مقدار
                    var listItems = new List<string>();

                    foreach (var item in value)
                    {
                        var param = $"@p{_paramIndex++}";
                        _parameters[param] = item;
                        listItems.Add(param);
                    }

                    // An empty list pushes 1=0, matching no rows, since IN () is not valid SQL.
                    if (listItems.Count == 0)
                    {
                        _stack.Push("1=0");
                        return node;
                    }

                    _stack.Push($"{column} IN ({string.Join(", ", listItems)})");
                    return node;
                }
            }

            // مثل ToLower یا ToUpper
            if (node.Method.Name == "ToLower" || node.Method.Name == "ToUpper")
            {
                // Wraps the visited object; e.g. x.Name.ToLower() gives LOWER(t.Name). Arguments
                // such as a culture are not read.
                Visit(node.Object);
                var left = _stack.Pop();
                var func = node.Method.Name == "ToLower" ? "LOWER" : "UPPER";
                _stack.Push($"{func}({left})");
                return node;
            }

            // مثل Math.Abs یا Math.Round
            if (node.Method.DeclaringType == typeof(Math))
            {
                // Only Abs and Round are mapped, each from its first argument; other Math methods
                // throw.
                Visit(node.Arguments[0]);
                var arg = _stack.Pop();
                var func = node.Method.Name switch
                {
                    "Abs" => "ABS",
                    "Round" => "ROUND",
                    _ => throw new NotSupportedException($"Unsupported math function: {node.Method.Name}")
                };
                _stack.Push($"{func}({arg})");
                return node;
            }

            throw new NotSupportedException($"Unsupported method call: {node.Method.Name}");
        }

        private string AsValue(Expression expr, string sql)
        {
            // Undoes VisitMember's condition form for a bool column on the lambda parameter,
            // returning alias.Column; any other expression keeps its visited SQL.
            return expr is MemberExpression m && m.Type == typeof(bool) && m.Expression?.NodeType == ExpressionType.Parameter
                ? $"{ResolveAlias(m.Expression.Type.Name)}.{m.Member.Name}"
                : sql;
        }

        private bool IsNullParameter(string sql)
        {
            // True only when the fragment is a parameter name whose value is null; a column
            // fragment is not a key, so it gives false.
            return _parameters.TryGetValue(sql, out var value) && value == null;
        }

        private string ResolveAlias(string typeOrProp)
        {
            // Unmapped names fall back to the type name itself.
            return _aliasMap.TryGetValue(typeOrProp, out var alias) ? alias : typeOrProp;
        }

        private object GetValue(Expression expr)
        {
            try
            {
                // Wraps the expression in a parameterless lambda, then compiles and runs it; an
                // expression that still refers to the lambda parameter cannot compile this way and
                // ends as NotSupportedException.
                return Expression.Lambda(expr).Compile().DynamicInvoke();
            }
            catch (Exception ex)
            {
                throw new NotSupportedException($"Cannot evaluate value from expression: {expr}. Details: {ex.Message}", ex);
            }
        }
    }
}
