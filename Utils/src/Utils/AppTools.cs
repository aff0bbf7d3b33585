using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Utils
{
    /// <summary>
    /// Turns what a grid sends (sort, filter, search text) into the ORDER BY and WHERE text that
    /// DataAccess.GetTempDataSetAsync and the repositories put after "FROM (...) T".
    /// </summary>
    public static class AppTools
    {
        private static readonly Regex FieldName = new(@"^[\w.]+$");

        /// <summary>
        /// The grid's sort, or defaultSort when it sends none. A selected code (the part before
        /// "|") is put first, so the selected row is on the first page.
        /// </summary>
        public static string GetGridSort(string sort, string defaultSort, string selectedCode = null)
        {
            if (sort.IsEmpty())
                sort = defaultSort;

            if (selectedCode.IsEmpty())
                return sort;

            var code = selectedCode.Split('|')[0];
            return "(CASE WHEN Code = N'" + code.Replace("'", "''") + "' THEN 0 ELSE 1 END)" + (sort.IsNotEmpty() ? "," + sort : "");
        }

        /// <summary>
        /// Condition (without WHERE) for a combo search: every word of the search text must be in
        /// the code, the name or one of the extra fields. No search gives "1=1".
        /// </summary>
        public static string GetFilterCombo(string search, string fieldCode = "Code", string fieldName = "Name", string fields = null)
        {
            if (search.IsEmpty())
                return "1=1";

            return search.Split(' ', StringSplitOptions.RemoveEmptyEntries)
                .Select(word => $"(CONCAT({fieldCode},{fieldName}{(fields.IsNotEmpty() ? "," + fields : "")}) LIKE N'%{word.Replace("'", "")}%')")
                .Join(" AND ");
        }

        /// <summary>
        /// WHERE clause from the grid's filter and the search text. The grid's filter is a list of
        /// "Field^Operator^Value" entries joined by "~" (Between takes a second value after one more
        /// "^"; an entry of only "Field^Value" looks for the value inside the field); a filter
        /// without "^" is taken as SQL already. The search is matched as in GetFilterCombo on
        /// criteriaField (code), fieldName (default Name) and fields. Nothing to filter gives
        /// "WHERE 1=1", so callers can go on with " AND ...".
        /// </summary>
        public static string GetCriteriaFromGrid(string filter, string search = null, string fieldName = null, string fields = null, string criteriaField = "Code")
        {
            var conditions = new List<string>();

            if (filter.IsNotEmpty())
            {
                if (filter.Contains('^'))
                {
                    conditions.AddRange(filter.Split('~', StringSplitOptions.RemoveEmptyEntries)
                        .Select(GetGridCondition)
                        .Where(x => x.IsNotEmpty()));
                }
                else
                {
                    var sql = filter.Trim();
                    if (sql.StartsWith("WHERE ", StringComparison.OrdinalIgnoreCase))
                        sql = sql["WHERE ".Length..].Trim();
                    if (sql.IsNotEmpty())
                        conditions.Add("(" + sql + ")");
                }
            }

            if (search.IsNotEmpty())
                conditions.Add("(" + GetFilterCombo(search, criteriaField.IsEmpty() ? "Code" : criteriaField, fieldName.IsEmpty() ? "Name" : fieldName, fields) + ")");

            return "WHERE " + (conditions.Count == 0 ? "1=1" : conditions.Join(" AND "));
        }

        /// <summary>
        /// One grid entry as a condition; an entry whose field is not a plain column name, or whose
        /// operator is unknown, gives no condition.
        /// </summary>
        private static string GetGridCondition(string entry)
        {
            var parts = entry.Split('^');
            var field = parts[0].Trim().Trim('[', ']');
            if (parts.Length < 2 || !FieldName.IsMatch(field))
                return null;

            field = "[" + field + "]";
            if (parts.Length == 2)
                return $"{field} LIKE {Literal("%" + parts[1] + "%")}";

            var value = parts[2];
            return parts[1].Trim().ToLowerInvariant() switch
            {
                "=" or "eq" or "equal" or "equals" => $"{field} = {Literal(value)}",
                "<>" or "!=" or "ne" or "notequal" => $"{field} <> {Literal(value)}",
                ">" or "gt" or "greaterthan" => $"{field} > {Literal(value)}",
                ">=" or "ge" or "greaterthanorequal" => $"{field} >= {Literal(value)}",
                "<" or "lt" or "lessthan" => $"{field} < {Literal(value)}",
                "<=" or "le" or "lessthanorequal" => $"{field} <= {Literal(value)}",
                "contains" or "like" => $"{field} LIKE {Literal("%" + value + "%")}",
                "notcontains" or "notlike" => $"{field} NOT LIKE {Literal("%" + value + "%")}",
                "startswith" => $"{field} LIKE {Literal(value + "%")}",
                "endswith" => $"{field} LIKE {Literal("%" + value)}",
                "between" when parts.Length > 3 => $"{field} BETWEEN {Literal(value)} AND {Literal(parts[3])}",
                "isnull" or "isblank" => $"{field} IS NULL",
                "isnotnull" or "isnotblank" => $"{field} IS NOT NULL",
                _ => null
            };
        }

        private static string Literal(string value) => "N'" + value.ToStringEmpty().Replace("'", "''") + "'";
    }
}
