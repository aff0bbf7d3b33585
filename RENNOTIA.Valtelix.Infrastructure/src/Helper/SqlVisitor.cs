/*
 * Translates a boolean expression tree into a SQL condition by a post-order walk. Each translated
 * node pushes one fragment on a stack, and parents pop and combine their children's fragments.
 * Member chains rooted in the lambda parameter become column paths, resolved through an alias map
 * keyed by type name or dotted path. Values from captured objects and constants are evaluated on
 * the spot and sent as parameters @p0, @p1 in visit order. Beyond comparisons and AND/OR, it maps
 * null checks, Nullable HasValue and Value, Date and TimeOfDay, string matching, list membership,
 * case functions and Abs/Round.
 */
using System.Linq.Expressions;
using System.Reflection;
using System.Text.Json;

namespace RENNOTIA.Valtelix.Infrastructure.Helper
{ 

    public class SqlVisitor : ExpressionVisitor
    {
        /// <summary>
        /// Fragments of visited subtrees; once the lambda is visited, the whole condition is the
        /// top entry.
        /// </summary>
        private readonly Stack<string> _stack = new();
        /// <summary>
        /// Maps parameter name to value; names come from _paramIndex, so they never repeat within
        /// one visitor.
        /// </summary>
        private readonly Dictionary<string, object> _parameters = new();
        private readonly Dictionary<string, string> _aliasMap;
        private int _paramIndex = 0;

        public SqlVisitor(Dictionary<string, string> aliasMap)
        {
            _aliasMap = aliasMap;
        }

        public Dictionary<string, object> Parameters => _parameters;

        public string ToSql() => _stack.Count > 0 ? _stack.Pop() : string.Empty;

        /// <summary>
        /// Sees through Convert wrappers, which appear when a bool literal is compared with a bool?
        /// member, as in x.Flag == true on a nullable column.
        /// </summary>
        private static bool IsBoolConstant(Expression expr, out bool value)
        {
            while (expr is UnaryExpression { NodeType: ExpressionType.Convert } u)
                expr = u.Operand;
            if (expr is ConstantExpression { Value: bool b })
            {
                value = b;
                return true;
            }
            value = false;
            return false;
        }

        protected override Expression VisitBinary(BinaryExpression node)
        {
            Visit(node.Left);
            var left = _stack.Pop();

            Visit(node.Right);
            var right = _stack.Pop();

            // A bool constant compared with a column stands as its bit value, not as the predicate 1=1/1=0.
            if (node.NodeType == ExpressionType.Equal || node.NodeType == ExpressionType.NotEqual)
            {
                // Example: x.Active == true would otherwise give (o.Active = 1=1); here it becomes
                // (o.Active = 1).
                if (IsBoolConstant(node.Left, out var lb)) left = lb ? "1" : "0";
                if (IsBoolConstant(node.Right, out var rb)) right = rb ? "1" : "0";
            }

            // Only a literal null on either side becomes IS NULL / IS NOT NULL; a captured
            // variable holding null goes through as an ordinary parameter comparison.
            if (node.Right is ConstantExpression rightConst && rightConst.Value == null)
            {
                var isEqual = node.NodeType == ExpressionType.Equal;
                _stack.Push($"({left} IS {(isEqual ? "" : "NOT ")}NULL)");
                return node;
            }
            if (node.Left is ConstantExpression leftConst && leftConst.Value == null)
            {
                var isEqual = node.NodeType == ExpressionType.Equal;
                _stack.Push($"({right} IS {(isEqual ? "" : "NOT ")}NULL)");
                return node;
            }

            // Arithmetic and other binary nodes throw NotSupportedException after both sides are
            // visited.
            string op = node.NodeType switch
            {
                ExpressionType.Equal => "=",
                ExpressionType.NotEqual => "<>",
                ExpressionType.GreaterThan => ">",
                ExpressionType.LessThan => "<",
                ExpressionType.GreaterThanOrEqual => ">=",
                ExpressionType.LessThanOrEqual => "<=",
                ExpressionType.AndAlso => "AND",
                ExpressionType.OrElse => "OR",
                _ => throw new NotSupportedException($"Unsupported node type: {node.NodeType}")
            };

            _stack.Push($"({left} {op} {right})");
            return node;
        }

        protected override Expression VisitUnary(UnaryExpression node)
        {
            // Any Not node is written as SQL NOT. Other unary nodes, such as Convert, fall to the
            // base visitor, which visits the operand and leaves its fragment as the result.
            if (node.NodeType == ExpressionType.Not)
            {
                Visit(node.Operand);
                var operand = _stack.Pop();
                _stack.Push($"(NOT {operand})");
                return node;
            }

            return base.VisitUnary(node);
        }


        protected override Expression VisitMember(MemberExpression node)
        {
            // پشتیبانی از HasValue و Value
            if (node.Member.Name == "HasValue" && Nullable.GetUnderlyingType(node.Expression.Type) != null)
            {
                Visit(node.Expression);
                var colName = _stack.Pop();
                _stack.Push($"{colName} IS NOT NULL");
                return node;
            }

            // Value adds nothing in SQL; the nullable member's own fragment stays on the stack as
            // this node's result.
            if (node.Member.Name == "Value" && Nullable.GetUnderlyingType(node.Expression.Type) != null)
            {
                Visit(node.Expression);
                return node;
            }

            // پشتیبانی از تاریخ و زمان
            if ((node.Member.Name == "Date" || node.Member.Name == "TimeOfDay")
                && (node.Member.DeclaringType == typeof(DateTime) || node.Member.DeclaringType == typeof(DateTimeOffset)))
            {
                Visit(node.Expression);
                var colName = _stack.Pop();
                var castType = node.Member.Name == "Date" ? "date" : "time";
                _stack.Push($"CAST({colName} AS {castType})");
                return node;
            }

            // پیمایش و ترجمه مسیر کامل ستون مثل x => x.children.anc.code
            if (node.Expression is ParameterExpression paramExpr)
            {
                bool resolved = false;
                // The alias is looked up by the parameter type, also when the member is
                // inherited.
                var alias = ResolveAlias(paramExpr.Type.Name, out resolved);
                _stack.Push($"{alias}.{node.Member.Name}");
                return node;
            }
            else if (node.Expression is MemberExpression memberExpr && GetRootParameter(memberExpr) != null)
            {
                // پشتیبانی مسیرهای عمیق مثل x.children.anc.code
                var fullPath = GetFullPath(node);
                bool resolved = false;
                // Example with fullPath Order.Customer.Name: an entry for the whole path is used
                // as is. Otherwise an entry for Order.Customer (say c) gives c.Name, or one for
                // Order (say o) gives o.Customer.Name.
                var alias = ResolveAlias(fullPath, out resolved);
                if (resolved)
                {
                    _stack.Push(alias);
                    return node;
                }
                else
                {
                    // Nothing matched, so the owner chain is translated recursively and this
                    // member name is appended, ending as Order.Customer.Name.
                    Visit(memberExpr);
                    var last = _stack.Pop();
                    _stack.Push($"{last}.{node.Member.Name}");
                    return node;
                }
            }

            // فرم‌هایی مثل filter.PartyId
            if (node.Expression != null && (node.Expression.NodeType == ExpressionType.MemberAccess || node.Expression.NodeType == ExpressionType.Constant))
            {
                // The value is read at translation time and sent as a parameter, e.g.
                // filter.PartyId becomes @p0.
                var value = GetValue(node);
                var paramName = $"@p{_paramIndex++}";
                _parameters[paramName] = value;
                _stack.Push(paramName);
                return node;
            }

            // Static members such as DateTime.Now have no owner expression and end here.
            throw new NotSupportedException($"Unsupported member access: {node}");
        }

        protected override Expression VisitConstant(ConstantExpression node)
        {
            // x => true and x => false become 1=1 and 1=0, and the converter treats a
            // whole-condition 1=1 as no filter.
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
                // x.Code.Contains("abc") → LIKE
                if (node.Object?.Type == typeof(string))
                {
                    // Example: x.Code.Contains(s) gives o.Code LIKE '%' + @p0 + '%'.
                    Visit(node.Object);
                    var left = _stack.Pop();

                    Visit(node.Arguments[0]);
                    var right = _stack.Pop();

                    _stack.Push($"{left} LIKE '%' + {right} + '%'");
                    return node;
                }

                // list.Contains(x.Id) → IN
                // An array's Contains binds to the span extension, so its list comes wrapped in a
                // span conversion.
                var source = node.Object ?? node.Arguments[0];
                if (source is MethodCallExpression { Method.Name: "op_Implicit" } conversion)
                    source = conversion.Arguments[0];
                // The list is evaluated, not visited, so it adds no fragment to the stack.
                var value = GetValue(source) as System.Collections.IEnumerable;

                // Instance calls such as list.Contains(x.Id) carry the column in Arguments[0];
                // static ones such as Enumerable.Contains(list, x.Id) carry it in Arguments[1].
                Visit(node.Object != null ? node.Arguments[0] : node.Arguments[1]);
                var column = _stack.Pop();

                var listItems = new List<string>();
                // Each element becomes its own parameter; e.g. ids {3, 7} gives o.Id IN (@p0, @p1)
                // when the column itself needs no parameter.
                foreach (var item in value)
                {
                    var param = $"@p{_paramIndex++}";
                    _parameters[param] = item;
                    listItems.Add(param);
                }

                // An empty list gives 1=0, matching no rows, since IN () is not valid SQL.
                if (listItems.Count == 0)
                {
                    _stack.Push("1=0");
                    return node;
                }

                _stack.Push($"{column} IN ({string.Join(", ", listItems)})");
                return node;
            }

            // StartsWith / EndsWith
            if (node.Method.Name == "StartsWith" || node.Method.Name == "EndsWith")
            {
                // Only the object and first argument are visited, so extra arguments such as a
                // comparison option do not reach the SQL; e.g. x.Code.StartsWith(p) gives o.Code
                // LIKE @p0 + '%'.
                Visit(node.Object);
                var left = _stack.Pop();

                Visit(node.Arguments[0]);
                var right = _stack.Pop();

                var sql = node.Method.Name == "StartsWith"
                    ? $"{left} LIKE {right} + '%'"
                    : $"{left} LIKE '%' + {right}";

                _stack.Push(sql);
                return node;
            }

            // ToLower / ToUpper
            if (node.Method.Name == "ToLower" || node.Method.Name == "ToUpper")
            {
                // x.Name.ToUpper() gives UPPER(o.Name); only the object is visited.
                Visit(node.Object);
                var left = _stack.Pop();
                var func = node.Method.Name == "ToLower" ? "LOWER" : "UPPER";
                _stack.Push($"{func}({left})");
                return node;
            }

            // Math.Abs / Math.Round
            if (node.Method.DeclaringType == typeof(Math))
            {
                Visit(node.Arguments[0]);
                var arg = _stack.Pop();
                var func = node.Method.Name switch
                {
                    "Abs" => "ABS",
                    "Round" => "ROUND",
                    _ => throw new NotSupportedException($"Unsupported math function: {node.Method.Name}")
                };
                // Example: Math.Round(x.Price, 2) gives ROUND(o.Price, @p0) with @p0 = 2. A second
                // argument that is not an int, such as a MidpointRounding, is left out.
                if (func == "ROUND" && node.Arguments.Count > 1 && node.Arguments[1].Type == typeof(int))
                {
                    Visit(node.Arguments[1]);
                    arg = $"{arg}, {_stack.Pop()}";
                }
                _stack.Push($"{func}({arg})");
                return node;
            }

            throw new NotSupportedException($"Unsupported method call: {node.Method.Name}");
        }

        /// <summary>
        /// Tries the whole dotted path, then ever shorter prefixes, longest first, and appends the
        /// unmatched tail to the matched prefix's alias. Resolved tells the caller whether any
        /// entry matched; on no match the path comes back as given.
        /// </summary>
        private string ResolveAlias(string fullPath, out bool resolved)
        {
            // بررسی مسیر کامل
            if (_aliasMap.TryGetValue(fullPath, out var alias))
            {
                resolved = true;
                return alias;
            }
            // بررسی مسیرهای بخشی (مثلاً فقط children.anc)
            var partial = fullPath.Split('.');
            for (int i = partial.Length - 1; i >= 0; i--)
            {
                var candidate = string.Join(".", partial.Take(i));
                if (_aliasMap.TryGetValue(candidate, out var partialAlias))
                {
                    // بقیه مسیر
                    resolved = true;
                    var rest = string.Join(".", partial.Skip(i));
                    return string.IsNullOrEmpty(rest) ? partialAlias : $"{partialAlias}.{rest}";
                }
            }
            resolved = false;
            return fullPath;
        }

        /// <summary>
        /// Follows the owner chain down through member accesses and returns the lambda parameter
        /// when the chain starts there, otherwise null, as for a closure constant.
        /// </summary>
        private ParameterExpression GetRootParameter(Expression expr)
        {
            while (expr is MemberExpression m)
                expr = m.Expression;
            return expr as ParameterExpression;
        }

        /// <summary>
        /// Evaluates common shapes by reflection and compiles a lambda only for the rest, recursing
        /// through owners and arguments down to constants. A Convert or other unary node yields its
        /// operand's value without converting it.
        /// </summary>
        private object GetValue(Expression expr)
        {
            // پشتیبانی ConstantExpression
            if (expr is ConstantExpression ce)
                return ce.Value;

            // پشتیبانی MemberExpression (مثل settings.Code)
            if (expr is MemberExpression me)
            {
                // A null owner means a static member, read with a null instance.
                var obj = me.Expression != null ? GetValue(me.Expression) : null; // خودِ شیء والد
                if (me.Member is PropertyInfo pi)
                    return pi.GetValue(obj);
                if (me.Member is FieldInfo fi)
                    return fi.GetValue(obj);
                throw new NotSupportedException($"Unsupported member type: {me.Member.MemberType}");
            }

            // پشتیبانی NewExpression (مثل new List<int>())
            if (expr is NewExpression ne)
            {
                var args = ne.Arguments.Select(GetValue).ToArray();
                return ne.Constructor.Invoke(args);
            }

            // پشتیبانی UnaryExpression (مثل Convert)
            if (expr is UnaryExpression ue)
                return GetValue(ue.Operand);

            // اگر از نوع MethodCallExpression بود (مثلاً Select(...).ToList())
            if (expr is MethodCallExpression mce)
            {
                // Instance or static methods, e.g. a ToList on a captured sequence, run by
                // reflection with their evaluated arguments.
                var obj = mce.Object != null ? GetValue(mce.Object) : null;
                var args = mce.Arguments.Select(GetValue).ToArray();
                return mce.Method.Invoke(obj, args);
            }

            // پشتیبانی ListInitExpression (مثل new List<...> { ... })
            if (expr is ListInitExpression lie)
            {
                // Needs lie.Type to implement IList; each initializer's first argument is the
                // added element, as in new List<int> { 1, 2 }.
                var list = (System.Collections.IList)Activator.CreateInstance(lie.Type)!;
                foreach (var init in lie.Initializers)
                {
                    var param = GetValue(init.Arguments[0]);
                    list.Add(param);
                }
                return list;
            }

            // اگر هیچ‌کدام نبود، با تبدیل لامبدا جلو برو
            try
            {
                // Fallback: compile and run; anything that touches the lambda parameter fails here
                // and is rethrown as NotSupportedException.
                return Expression.Lambda(expr).Compile().DynamicInvoke();
            }
            catch (Exception ex)
            {
                throw new NotSupportedException($"Cannot evaluate value from expression: {expr}. Details: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// Builds TypeName.Member1.Member2 by walking outward from the node and reversing the order
        /// with a stack; e.g. x.Customer.Name with x of type Order gives Order.Customer.Name.
        /// </summary>
        private string GetFullPath(MemberExpression node)
        {
            var names = new Stack<string>();
            Expression expr = node;
            while (expr is MemberExpression member)
            {
                names.Push(member.Member.Name);
                expr = member.Expression;
            }
            if (expr is ParameterExpression param)
            {
                names.Push(param.Type.Name); // نام کلاس (مثلاً ApPartVw)
            }
            return string.Join(".", names);
        }
    }
}
