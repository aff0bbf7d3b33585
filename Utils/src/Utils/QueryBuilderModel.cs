using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Utils
{
    /// <summary>
    /// The shared state of one T-SQL statement built through the fluent step models: the step
    /// methods in QueryExtension append the FROM/JOIN/WHERE/GROUP/ORDER text to SqlCommand, the
    /// head of the statement (SELECT list, INSERT columns, UPDATE SET list) is written by End.
    /// Column values of INSERT and UPDATE go out as parameters named after their column.
    /// </summary>
    public class QueryBuilderModel
    {
        private string[] _fields = [];
        private string _tableName;

        public StringBuilder SqlCommand { get; } = new StringBuilder();
        public Dictionary<string, object> ColumnsValues { get; } = new Dictionary<string, object>();
        public DmlEum Dml { get; private set; } = DmlEum.None;
        public string Alias { get; set; }
        public int Top { get; set; }
        public bool IsDistinct { get; set; }
        /// <summary>
        /// In debug mode every End returns the SQL text, also for INSERT and UPDATE.
        /// </summary>
        public bool IsDebug { get; set; }

        #region Start

        public QueryBuilderFieldModel Select(params string[] fields)
        {
            Dml = DmlEum.Select;
            _fields = fields ?? [];
            return new QueryBuilderFieldModel { QueryBuilder = this };
        }

        public QueryBuilderInsertModel Insert(string tableName)
        {
            Dml = DmlEum.Insert;
            _tableName = tableName;
            return new QueryBuilderInsertModel { QueryBuilder = this };
        }

        public QueryBuilderUpdateModel Update(string tableName)
        {
            Dml = DmlEum.Update;
            _tableName = tableName;
            return new QueryBuilderUpdateModel { QueryBuilder = this };
        }

        public QueryBuilderCommandModel Delete(string tableName)
        {
            Dml = DmlEum.Delete;
            _tableName = tableName;
            return new QueryBuilderCommandModel { QueryBuilder = this };
        }

        #endregion

        #region End

        public string End()
        {
            var sql = new StringBuilder();
            switch (Dml)
            {
                case DmlEum.Select:
                    sql.Append(Dml.GetDisplayName() + " ");
                    if (IsDistinct)
                        sql.Append("DISTINCT ");
                    if (Top > 0)
                        sql.Append("TOP (" + Top + ") ");
                    sql.Append(_fields.Length == 0 ? "*" : _fields.Join(", "));
                    break;
                case DmlEum.Insert:
                    sql.Append(Dml.GetDisplayName() + " " + _tableName
                        + " (" + ColumnsValues.Keys.Select(c => "[" + c + "]").Join(", ") + ")"
                        + " VALUES (" + ColumnsValues.Keys.Select(c => "@" + c).Join(", ") + ")" + Environment.NewLine);
                    break;
                case DmlEum.Update:
                    sql.Append(Dml.GetDisplayName() + " " + _tableName
                        + " SET " + ColumnsValues.Keys.Select(c => "[" + c + "] = @" + c).Join(", "));
                    break;
                case DmlEum.Delete:
                    sql.Append(Dml.GetDisplayName() + " " + _tableName);
                    break;
            }
            sql.Append(SqlCommand);
            var text = sql.ToString();
            // An aliased query stands as one item (a sub-query column or table source), as ToView().AsAlias renders it.
            return Alias.IsNotEmpty() ? "(" + text + ") AS " + Alias : text;
        }

        /// <summary>
        /// The data-changing form: table, the WHERE condition (without the keyword) and the column
        /// values, for callers that run the change with parameters instead of the SQL text.
        /// </summary>
        public object DmlEnd()
        {
            string filter = null;
            if (Dml != DmlEum.Insert)
            {
                filter = SqlCommand.ToString().Trim();
                if (filter.StartsWith("WHERE ", StringComparison.OrdinalIgnoreCase))
                    filter = filter.Substring("WHERE ".Length).Trim();
            }
            return new DmlResultModel
            {
                TableName = _tableName,
                Filter = filter,
                Parameters = new Dictionary<string, object>(ColumnsValues)
            };
        }

        #endregion
    }
}
