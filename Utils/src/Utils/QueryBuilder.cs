/*
 * Defines the stage objects and data holders of a fluent query builder. Most stage classes only
 * hold a reference to one shared `QueryBuilderModel`. Those with `End` forward to it: some always
 * return `QueryBuilder.End()`, while others return `DmlEnd()` when `IsDebug` is false and `Dml`
 * matches a statement kind, and `End()` otherwise. The remaining classes are plain holders for
 * tables, joins, applies, ordering, `When` clauses and builder text.
 */
using System.Collections.Generic;
using System.Text;

namespace Utils
{
    #region QueryBuilderFieldModel
    /// <summary>
    /// `End` returns the text produced by the shared model's `End`.
    /// </summary>
    public class QueryBuilderFieldModel
    {
        public QueryBuilderModel QueryBuilder { get; set; }
        public string End()
        {
            return QueryBuilder.End();
        }
    }

    #endregion

    #region QueryBuilderInsertModel
    /// <summary>
    /// Carries only the shared model reference.
    /// </summary>
    public class QueryBuilderInsertModel
    {
        public QueryBuilderModel QueryBuilder { get; set; }
    }
    #endregion

    #region DmlResultModel
    /// <summary>
    /// Holds a target table name, a filter string and parameter values keyed by name.
    /// </summary>
    public class DmlResultModel
    {
        public string TableName { get; set; }
        public string Filter { get; set; }
        public Dictionary<string, object> Parameters { get; set; }
    }

    #endregion

    #region QueryBuilderIntoModel

    public class QueryBuilderIntoModel
    {
        public QueryBuilderModel QueryBuilder { get; set; }

        /// <summary>
        /// Returns `object` because the two paths differ: outside debug, an Insert returns
        /// `DmlEnd()`, while debug mode or any other `Dml` returns the `End()` string.
        /// </summary>
        public object End()
        {
            if (QueryBuilder.IsDebug.Not() && QueryBuilder.Dml == DmlEum.Insert)
                return QueryBuilder.DmlEnd();
            else
                return QueryBuilder.End();
        }
    }

    #endregion

    #region QueryBuilderIdentityModel

    /// <summary>
    /// `End` returns the text produced by the shared model's `End`, whatever the `Dml` kind.
    /// </summary>
    public class QueryBuilderIdentityModel
    {
        public QueryBuilderModel QueryBuilder { get; set; }
        public string End()
        {
            return QueryBuilder.End();
        }
    }
    #endregion

    #region QueryBuilderUpdateModel

    public class QueryBuilderUpdateModel
    {
        public QueryBuilderModel QueryBuilder { get; set; }
    }
    #endregion

    #region QueryBuilderSetModel

    public class QueryBuilderSetModel
    {
        public QueryBuilderModel QueryBuilder { get; set; }
    }
    #endregion

    #region QueryBuilderViewCommandModel

    public class QueryBuilderViewCommandModel
    {
        public QueryBuilderModel QueryBuilder { get; set; }

        public string End()
        {
            return QueryBuilder.End();
        }
    }

    #endregion

    #region QueryBuilderCommandModel

    public class QueryBuilderCommandModel
    {
        public QueryBuilderModel QueryBuilder { get; set; }
        public string End()
        {
            return QueryBuilder.End();
        }
    }
    #endregion

    #region QueryBuilderExecuteCommandModel
    public class QueryBuilderExecuteCommandModel
    {
        public QueryBuilderModel QueryBuilder { get; set; }
        public string End()
        {
            return QueryBuilder.End();
        }
    }
    #endregion

    #region QueryBuilderScopeIdentityModel

    /// <summary>
    /// Same choice as `QueryBuilderIntoModel`: `DmlEnd()` only for an Insert outside debug,
    /// otherwise `End()`.
    /// </summary>
    public class QueryBuilderScopeIdentityModel
    {
        public QueryBuilderModel QueryBuilder { get; set; }
        public object End()
        {
            if (QueryBuilder.IsDebug.Not() && QueryBuilder.Dml == DmlEum.Insert)
                return QueryBuilder.DmlEnd();
            else
                return QueryBuilder.End();
        }
    }

    #endregion

    #region QueryBuilderOrderModel
    public class QueryBuilderOrderModel
    {
        public QueryBuilderModel QueryBuilder { get; set; }

        public string End()
        {
            return QueryBuilder.End();
        }
    }
    #endregion

    #region QueryBuilderOnModel

    public class QueryBuilderOnModel
    {
        public QueryBuilderModel QueryBuilder { get; set; }
    }

    #endregion

    #region QueryBuilderWhenModel

    /// <summary>
    /// Holds a `Column`, which in turn holds the shared model.
    /// </summary>
    public class QueryBuilderWhenModel
    {
        public Column Column { get; set; }
    }

    #endregion

    #region QueryBuilderComparisonModel

    public class QueryBuilderComparisonModel
    {
        public QueryBuilderModel QueryBuilder { get; set; }
        /// <summary>
        /// Unlike the Insert stages, `DmlEnd()` is chosen for Update or None when not debugging; an
        /// Insert here returns `End()`.
        /// </summary>
        public object End()
        {
            if (QueryBuilder.IsDebug.Not() && (QueryBuilder.Dml == DmlEum.Update || QueryBuilder.Dml == DmlEum.None))
                return QueryBuilder.DmlEnd();
            else
                return QueryBuilder.End();
        }
    }

    #endregion

    #region QueryBuilderCrossModel
    public class QueryBuilderCrossModel
    {
        public QueryBuilderModel QueryBuilder { get; set; }
        public string End()
        {
            return QueryBuilder.End();
        }
    }

    #endregion

    #region QueryBuilderOperatorModel

    public class QueryBuilderOperatorModel
    {
        public QueryBuilderModel QueryBuilder { get; set; }
    }

    #endregion

    #region QueryBuilderParantezModel
    public class QueryBuilderParantezModel
    {
        public QueryBuilderModel QueryBuilder { get; set; }
    }

    #endregion

    #region QueryBuilderOperatorWhenModel

    /// <summary>
    /// Holds builder text as a string rather than a model reference.
    /// </summary>
    public class QueryBuilderOperatorWhenModel
    {
        public string Builder { get; set; }
    }

    #endregion

    #region QueryBuilderParantezWhenModel

    /// <summary>
    /// Holds a column model, whose `Builder` string carries the text.
    /// </summary>
    public class QueryBuilderParantezWhenModel
    {
        public QueryBuilderColumnModel QueryBuilderColumn { get; set; }
    }

    #endregion

    #region QueryBuilderFilterModel

    public class QueryBuilderFilterModel
    {
        public QueryBuilderModel QueryBuilder { get; set; }
        /// <summary>
        /// Same test as `QueryBuilderComparisonModel`: `DmlEnd()` for Update or None outside debug,
        /// else `End()`.
        /// </summary>
        public object End()
        {
            if (QueryBuilder.IsDebug.Not() && (QueryBuilder.Dml == DmlEum.Update || QueryBuilder.Dml == DmlEum.None))
                return QueryBuilder.DmlEnd();
            else
                return QueryBuilder.End();
        }
    }

    #endregion

    #region QueryBuilderGroupModel

    public class QueryBuilderGroupModel
    {
        public QueryBuilderModel QueryBuilder { get; set; }

        public string End()
        {
            return QueryBuilder.End();
        }
    }

    #endregion

    #region QueryBuilderJoinModel

    public class QueryBuilderJoinModel
    {
        public QueryBuilderModel QueryBuilder { get; set; }
    }

    #endregion

    #region QueryBuilderJoinAliasModel

    public class QueryBuilderJoinAliasModel
    {
        public QueryBuilderModel QueryBuilder { get; set; }
    }



    #endregion

    #region Utils

    #region Column
    /// <summary>
    /// A column stage holding only the shared model reference.
    /// </summary>
    public class Column
    {
        public QueryBuilderModel QueryBuilder { get; set; }
    }
    #endregion

    #region WhenModel
    /// <summary>
    /// Pairs a clause string with the value that goes with it.
    /// </summary>
    public class WhenModel
    {
        public string Clause { get; set; }
        public object Value { get; set; }
    }
    #endregion

    #region Table
    /// <summary>
    /// Holds a table's name, alias and query text.
    /// </summary>
    public class Table
    {
        public string Name { get; set; }
        public string Alias { get; set; }
        public string Query { get; set; }
    }

    #endregion

    #region OrderBy
    /// <summary>
    /// Pairs a `Column` with a descending flag.
    /// </summary>
    public class OrderBy
    {
        public bool IsDescending { get; set; }
        public Column Column { get; set; }
    }

    #endregion

    #region JoinModel
    /// <summary>
    /// The join filter is a `StringBuilder`, so condition text can be appended to it in place.
    /// </summary>
    public class JoinModel
    {
        public Table Table { get; set; }
        public JoinTypeEnum JoinType { get; set; }
        public StringBuilder Filter { get; set; }
    }

    #endregion

    #region ApplyModel

    /// <summary>
    /// Holds an apply's alias, query text and apply type.
    /// </summary>
    public class ApplyModel
    {
        public string Alias { get; set; }
        public string Query { get; set; }
        public ApplyTypeEnum ApplyType { get; set; }
    }
    #endregion

    #region QueryBuilderColumnModel
    /// <summary>
    /// Carries column text built so far.
    /// </summary>
    public class QueryBuilderColumnModel
    {
        public string Builder { get; set; }
    }

    #endregion

    #region QueryBuilderColumnFilterModel
    /// <summary>
    /// Carries column filter text built so far.
    /// </summary>
    public class QueryBuilderColumnFilterModel
    {
        public string Builder { get; set; }
    }
    #endregion

    #region QueryBuilderThenModel
    /// <summary>
    /// Carries the text built for a `Then` step.
    /// </summary>
    public class QueryBuilderThenModel
    {
        public string Builder { get; set; }
    }
    #endregion

    #endregion
}
