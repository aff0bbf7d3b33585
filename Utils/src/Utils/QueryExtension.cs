/*
 * Extends a fluent SQL Server query builder. Each method does one of three things: it appends a
 * fragment to the SqlCommand shared by a QueryBuilderModel, it records a value or flag on that
 * model, or it returns a plain expression string. Every step wraps the same QueryBuilder in a new
 * stage model such as command, join, filter, comparison, group or order. The stage type decides
 * which calls may come next, so orders like From, Join, On, Where, comparison, And, OrderBy are
 * checked at compile time. Nested queries are inlined through their End() text, usually in
 * parentheses. CASE expressions are built separately as a string carried in Builder and closed by
 * End.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using Microsoft.OpenApi.Extensions;

namespace Utils;

/// <summary>
/// A static holder of extension methods with no state of its own. All state lives in the
/// QueryBuilderModel passed along a chain, or in the Builder string that CASE stages carry from one
/// wrapper to the next.
/// </summary>
public static class QueryExtension
{
	#region  Setting===============================================================================
	/// <summary>
	/// Records a column/value pair for an INSERT in the shared ColumnsValues collection instead of
	/// writing SQL text. It then returns a fresh Into stage over the same QueryBuilder, so more Set
	/// calls or SelectIdentity can follow. The typed overloads differ only in parameter type, and
	/// each value is stored as given rather than rendered as SQL text here.
	/// </summary>
	public static QueryBuilderIntoModel Set(this QueryBuilderIntoModel builder, string columnName, int columnValue)
	{
		// Adding mutates the shared model. The returned wrapper is new but points at the same
		// QueryBuilder, so the earlier wrapper sees the added pair too.
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	/// <summary>
	/// A null int? is still recorded as a pair, so the column is listed with a null value rather
	/// than skipped.
	/// </summary>
	public static QueryBuilderIntoModel Set(this QueryBuilderIntoModel builder, string columnName, int? columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderIntoModel Set(this QueryBuilderIntoModel builder, string columnName, long columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderIntoModel Set(this QueryBuilderIntoModel builder, string columnName, long? columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	/// <summary>
	/// Decimal values keep their full precision here; no rounding or scale is applied on this path,
	/// unlike the AsDecimal text helper further down.
	/// </summary>
	public static QueryBuilderIntoModel Set(this QueryBuilderIntoModel builder, string columnName, decimal columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderIntoModel Set(this QueryBuilderIntoModel builder, string columnName, decimal? columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	/// <summary>
	/// The DateTime goes into ColumnsValues unformatted. The invariant-culture literal formatting
	/// in FormatDateLiteral is used only by the AsDate-style helpers, not by Set.
	/// </summary>
	public static QueryBuilderIntoModel Set(this QueryBuilderIntoModel builder, string columnName, DateTime columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderIntoModel Set(this QueryBuilderIntoModel builder, string columnName, DateTime? columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	/// <summary>
	/// Guid and Guid? follow the same path. No string conversion happens here, so the value keeps
	/// its Guid type in ColumnsValues.
	/// </summary>
	public static QueryBuilderIntoModel Set(this QueryBuilderIntoModel builder, string columnName, Guid columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderIntoModel Set(this QueryBuilderIntoModel builder, string columnName, Guid? columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderIntoModel Set(this QueryBuilderIntoModel builder, string columnName, bool columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderIntoModel Set(this QueryBuilderIntoModel builder, string columnName, bool? columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	/// <summary>
	/// The string is stored without EscapeLiteral. Quote doubling applies only to text spliced into
	/// SqlCommand, and this value never enters the command text in this method.
	/// </summary>
	public static QueryBuilderIntoModel Set(this QueryBuilderIntoModel builder, string columnName, string columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	/// <summary>
	/// Byte arrays take the same path as the other types, and nothing is converted or copied in
	/// this method.
	/// </summary>
	public static QueryBuilderIntoModel Set(this QueryBuilderIntoModel builder, string columnName, byte[] columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	//* setting =========================================>
	public static QueryBuilderIntoModel Set(this QueryBuilderInsertModel builder, string columnName, int columnValue)
	{
		// Entry point for INSERT values. The first Set on an Insert stage records the pair and
		// moves the chain to the Into stage, so every later Set and SelectIdentity use the Into
		// overloads above.
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderIntoModel Set(this QueryBuilderInsertModel builder, string columnName, int? columnValue)
	{
		// Same as the int form. A null value is recorded as a pair rather than dropped, so the
		// column still appears among the INSERT values.
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderIntoModel Set(this QueryBuilderInsertModel builder, string columnName, long columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderIntoModel Set(this QueryBuilderInsertModel builder, string columnName, long? columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderIntoModel Set(this QueryBuilderInsertModel builder, string columnName, decimal columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderIntoModel Set(this QueryBuilderInsertModel builder, string columnName, decimal? columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderIntoModel Set(this QueryBuilderInsertModel builder, string columnName, DateTime columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderIntoModel Set(this QueryBuilderInsertModel builder, string columnName, DateTime? columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderIntoModel Set(this QueryBuilderInsertModel builder, string columnName, Guid columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderIntoModel Set(this QueryBuilderInsertModel builder, string columnName, Guid? columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderIntoModel Set(this QueryBuilderInsertModel builder, string columnName, bool columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderIntoModel Set(this QueryBuilderInsertModel builder, string columnName, bool? columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderIntoModel Set(this QueryBuilderInsertModel builder, string columnName, string columnValue)
	{
		// String values for an INSERT are stored raw, exactly as in the Into overloads.
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderIntoModel Set(this QueryBuilderInsertModel builder, string columnName, byte[] columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderIntoModel { QueryBuilder = builder.QueryBuilder };
	}
	//* setting =========================================>
	public static QueryBuilderSetModel Set(this QueryBuilderUpdateModel builder, string columnName, int columnValue)
	{
		// Entry point for UPDATE assignments. The first Set on an Update stage returns a Set
		// stage, which offers both more Set calls and Where, so a filter can follow the
		// assignments.
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderUpdateModel builder, string columnName, int? columnValue)
	{
		// As in the INSERT overloads, a null nullable value is recorded, so it is part of the
		// assignments rather than omitted.
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderUpdateModel builder, string columnName, long columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderUpdateModel builder, string columnName, long? columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderUpdateModel builder, string columnName, decimal columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderUpdateModel builder, string columnName, decimal? columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderUpdateModel builder, string columnName, DateTime columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderUpdateModel builder, string columnName, DateTime? columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderUpdateModel builder, string columnName, Guid columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderUpdateModel builder, string columnName, Guid? columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderUpdateModel builder, string columnName, bool columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderUpdateModel builder, string columnName, bool? columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderUpdateModel builder, string columnName, string columnValue)
	{
		// Assignments stay in ColumnsValues like INSERT values. Only a later Where on the Set
		// stage writes text into SqlCommand.
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderUpdateModel builder, string columnName, byte[] columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	//* setting =========================================>
	public static QueryBuilderScopeIdentityModel SelectIdentity(this QueryBuilderIntoModel builder)
	{
		// Appends SQL Server's SCOPE_IDENTITY call on its own line, so the same batch returns the
		// identity value generated in the current scope. It is the only step in the Set family
		// that writes to SqlCommand, and it is reachable only from the Into stage, after at least
		// one Set.
		builder.QueryBuilder.SqlCommand.Append("SELECT SCOPE_IDENTITY()" + Environment.NewLine);
		return new QueryBuilderScopeIdentityModel { QueryBuilder = builder.QueryBuilder };
	}
	//* setting =========================================>
	public static QueryBuilderSetModel Set(this QueryBuilderSetModel builder, string columnName, int columnValue)
	{
		// Further UPDATE assignments after the first Set. The stage stays Set, so Set and Where
		// can keep chaining in any number.
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderSetModel builder, string columnName, int? columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderSetModel builder, string columnName, long columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderSetModel builder, string columnName, long? columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderSetModel builder, string columnName, decimal columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderSetModel builder, string columnName, decimal? columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderSetModel builder, string columnName, DateTime columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderSetModel builder, string columnName, DateTime? columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderSetModel builder, string columnName, Guid columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderSetModel builder, string columnName, Guid? columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderSetModel builder, string columnName, bool columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderSetModel builder, string columnName, bool? columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderSetModel builder, string columnName, string columnValue)
	{
		// Each column name is an independent key in ColumnsValues. The order of Set calls is the
		// order the pairs are added.
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderSetModel Set(this QueryBuilderSetModel builder, string columnName, byte[] columnValue)
	{
		builder.QueryBuilder.ColumnsValues.Add(columnName, columnValue); return new QueryBuilderSetModel { QueryBuilder = builder.QueryBuilder };
	}
	#endregion

	#region  Alias=================================================================================
	/// <summary>
	/// Builds a bracketed, optionally table-qualified column reference.
	/// </summary>
	public static string AsField(this string columnName, string tableAlias)
	{
		// Brackets allow column names that are reserved words or contain spaces. For example,
		// "Name".AsField("u") gives u.[Name], "*".AsField("u") gives u.* because the star is never
		// bracketed, and "Name" with an alias that fails IsNotEmpty gives just [Name].
		return (tableAlias.IsNotEmpty() ? tableAlias + "." : "") + (columnName == "*" ? columnName : "[" + columnName + "]");
	}

	/// <summary>
	/// Attaches an output alias to any expression text, such as a column, an aggregate or a CASE.
	/// </summary>
	public static string AsAlias(this string columnName, string alias)
	{
		// "COUNT(Id)".AsAlias("Total") gives COUNT(Id) AS Total. When the alias fails IsNotEmpty,
		// the expression is returned unchanged.
		return columnName + (alias.IsNotEmpty() ? " AS " + alias : "");
	}
	//* Alias ===========================================>
	public static string AsAlias(this QueryBuilderViewCommandModel command, string alias)
	{
		// Closes the view's query with End() and wraps it as a derived table: "(<query>) AS v ".
		// The trailing space keeps the next fragment from fusing with the alias.
		return "(" + command.End() + ") AS " + alias + " ";
	}
	/// <summary>
	/// Writes the alias straight into the shared SqlCommand after whatever the command last wrote,
	/// usually the table From appended. It returns the same wrapper instance instead of a new one.
	/// </summary>
	public static QueryBuilderCommandModel AsAlias(this QueryBuilderCommandModel command, string alias)
	{
		command.QueryBuilder.SqlCommand.Append(" AS " + alias + " ");
		return command;
	}

	/// <summary>
	/// Aliases the table or subquery a join just named, and moves to the JoinAlias stage, which
	/// allows WithNoLock before On.
	/// </summary>
	public static QueryBuilderJoinAliasModel AsAlias(this QueryBuilderJoinModel command, string alias)
	{
		command.QueryBuilder.SqlCommand.Append(" AS " + alias + " ");
		return new QueryBuilderJoinAliasModel { QueryBuilder = command.QueryBuilder };
	}

	/// <summary>
	/// CROSS JOIN has no ON clause, so the alias completes the join. The chain returns to the
	/// Comparison stage, where Where, more joins, grouping and ordering are available.
	/// </summary>
	public static QueryBuilderComparisonModel AsAlias(this QueryBuilderCrossModel command, string alias)
	{
		command.QueryBuilder.SqlCommand.Append(" AS " + alias + " ");
		return new QueryBuilderComparisonModel { QueryBuilder = command.QueryBuilder };
	}

	/// <summary>
	/// On Comparison, Group and Order stages the alias is not written into the SQL text. It is only
	/// stored in the model's Alias property, replacing any earlier value, and nothing is appended
	/// here.
	/// </summary>
	public static QueryBuilderComparisonModel AsAlias(this QueryBuilderComparisonModel command, string alias)
	{
		command.QueryBuilder.Alias = alias;
		return command;
	}

	/// <summary>
	/// Same as the Comparison form: only the Alias property changes.
	/// </summary>
	public static QueryBuilderGroupModel AsAlias(this QueryBuilderGroupModel command, string alias)
	{
		command.QueryBuilder.Alias = alias;
		return command;
	}

	/// <summary>
	/// Same again for the Order stage: the Alias property is overwritten and SqlCommand is left
	/// untouched.
	/// </summary>
	public static QueryBuilderOrderModel AsAlias(this QueryBuilderOrderModel command, string alias)
	{
		command.QueryBuilder.Alias = alias;
		return command;
	}
	#endregion

	#region  WithNoLock============================================================================
	//* WithNoLock ======================================>
	public static QueryBuilderCommandModel WithNoLock(this QueryBuilderCommandModel builder)
	{
		// Appends the SQL Server NOLOCK table hint at the current end of SqlCommand. The hint
		// belongs directly after a table source, so on the Command stage it is called right after
		// From's table text.
		builder.QueryBuilder.SqlCommand.Append(" WITH(NOLOCK) "); return new QueryBuilderCommandModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderJoinAliasModel WithNoLock(this QueryBuilderJoinAliasModel builder)
	{
		// After a join's AsAlias, this places the hint between the alias and the following On, the
		// position SQL Server expects for a joined table.
		builder.QueryBuilder.SqlCommand.Append(" WITH(NOLOCK) "); return new QueryBuilderJoinAliasModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderComparisonModel WithNoLock(this QueryBuilderComparisonModel builder)
	{
		// On Comparison, Group and Order stages the hint is likewise appended at the current end
		// of SqlCommand, and the stage type is kept.
		builder.QueryBuilder.SqlCommand.Append(" WITH(NOLOCK) "); return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderGroupModel WithNoLock(this QueryBuilderGroupModel builder)
	{
		builder.QueryBuilder.SqlCommand.Append(" WITH(NOLOCK) "); return new QueryBuilderGroupModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderOrderModel WithNoLock(this QueryBuilderOrderModel builder)
	{
		builder.QueryBuilder.SqlCommand.Append(" WITH(NOLOCK) "); return new QueryBuilderOrderModel { QueryBuilder = builder.QueryBuilder };
	}
	#endregion

	#region  Cast Data Type========================================================================
	/// <summary>
	/// STRING_AGG
	/// </summary>
	public static string AsStringAgg(this string column, string separator)
	{
		// The separator is turned into a SQL literal: EscapeLiteral doubles embedded quotes before
		// the surrounding quotes are added. So ", " gives STRING_AGG(col, ', ') and a lone quote
		// gives STRING_AGG(col, ''''). The column text goes in as is.
		column = $"STRING_AGG({column}, '{EscapeLiteral(separator)}')";
		return column;
	}
	public static string AsStringSplit(this string column, string separator)
	{
		// Same quoting as AsStringAgg. STRING_SPLIT is a table-valued function in SQL Server, so
		// its result is used as a row source in From or an apply, not as a scalar column.
		column = $"STRING_SPLIT({column}, '{EscapeLiteral(separator)}')";
		return column;
	}
	public static string AsLag(this string column, string order, string orderType = "ASC")
	{
		// The column and order text are inserted unescaped as SQL expressions. For example,
		// "Price".AsLag("Id") gives LAG(Price) OVER(ORDER BY Id ASC), the previous row's Price in
		// Id order, which is NULL on the first row. orderType is inserted verbatim.
		column = $"LAG({column}) OVER(ORDER BY {order} {orderType})";
		return column;
	}
	public static string AsRowNumber(this string column, string orderType = "ASC")
	{
		// Here the receiver is the ORDER BY column, and there is no partition.
		// "Id".AsRowNumber("DESC") gives ROW_NUMBER() OVER(ORDER BY Id DESC), numbering every row
		// from 1.
		column = $"ROW_NUMBER() OVER(ORDER BY {column} {orderType})";
		return column;
	}
	public static string AsPartition(this string column, string order, string orderType = "ASC")
	{
		// The receiver becomes the PARTITION BY key, so numbering restarts at 1 for each group.
		// "DeptId".AsPartition("Salary", "DESC") numbers each department's rows by descending
		// Salary.
		column = $"ROW_NUMBER() OVER(PARTITION BY {column} ORDER BY {order} {orderType})";
		return column;
	}
	public static string AsRank(this string column, string order, string orderType = "ASC")
	{
		// Same shape as AsPartition but with RANK. Tied order values share a rank and leave a gap,
		// so ranks for values 10, 10, 8 are 1, 1, 3.
		column = $"RANK() OVER(PARTITION BY {column} ORDER BY {order} {orderType})";
		return column;
	}

	public static string AsDistinct(this string column)
	{
		// Prefixes DISTINCT and composes with the aggregates below, for example
		// "Id".AsDistinct().AsCount() gives COUNT(DISTINCT Id).
		column = "DISTINCT " + column;
		return column;
	}
	public static string AsCount(this string column)
	{
		// Aggregates wrap any expression text, so they nest with the other helpers.
		// "Price".AsSum().AsRound("2") gives ROUND(SUM(Price),2).
		column = "COUNT(" + column + ")";
		return column;
	}
	public static string AsSum(this string column)
	{
		column = "SUM(" + column + ")";
		return column;
	}
	public static string AsMin(this string column)
	{
		column = "MIN(" + column + ")";
		return column;
	}
	public static string AsMax(this string column)
	{
		column = "MAX(" + column + ")";
		return column;
	}
	public static string AsAvg(this string column)
	{
		column = "AVG(" + column + ")";
		return column;
	}
	public static string AsRound(this string column, string count)
	{
		// The digit count is inserted as raw text. A negative count rounds left of the decimal
		// point in SQL Server, so ROUND(1234,-2) gives 1200.
		column = "ROUND(" + column + "," + count + ")";
		return column;
	}

	public static string AsString(this string value)
	{
		// Produces a quoted SQL string literal with inner quotes doubled, so it's becomes 'it''s'.
		// A null input yields '' because the null from EscapeLiteral concatenates as an empty
		// string.
		return "'" + EscapeLiteral(value) + "'";

	}
	/// <summary>
	/// Shared quote escaping for every helper that splices a C# string into a quoted T-SQL literal.
	/// </summary>
	private static string EscapeLiteral(string value)
	{
		// Doubling the single quote is the T-SQL escape inside a quoted literal. The surrounding
		// quotes are added by each caller, and a null value passes through as null because of the
		// null-conditional call.
		return value?.Replace("'", "''");
	}
	public static string AsBool(this string value)
	{
		// The CAST helpers wrap an expression with no quoting, so the receiver is a column or an
		// expression, not a C# value.
		return "CAST(" + value + " AS bit)";
	}
	public static string AsFieldString(this string value)
	{
		return "CAST(" + value + " AS nvarchar(max))";
	}
	public static string AsInt(this string value)
	{
		return "CAST(" + value + " AS int)";
	}
	public static string AsDecimal(this string value, string count = "2")
	{
		// Precision is fixed at 36 and count becomes the scale, default 2. "Amount".AsDecimal("4")
		// gives CAST(Amount AS decimal(36,4)). A scale above 36 is rejected by SQL Server.
		return "CAST(" + value + " AS decimal(36," + count + "))";
	}
	//* WithType =========================================>
	public static string AsDate(this string value)
	{
		// Converting to date drops the time part entirely.
		return "CONVERT(date, " + value + ")";
	}
	public static string AsDateTime(this string value)
	{
		// Round-trips through FORMAT to text carrying only minutes, then back to datetime. Seconds
		// and fractions are cut, not rounded: 10:15:59 becomes 10:15:00.
		return "CONVERT(datetime, FORMAT(CONVERT(datetime, " + value + "), 'yyyy-MM-dd HH:mm'))";
	}
	public static string AsDateTime2(this string value)
	{
		// Same minute truncation as AsDateTime, but both conversions target datetime2.
		return "CONVERT(datetime2, FORMAT(CONVERT(datetime2, " + value + "), 'yyyy-MM-dd HH:mm'))";
	}
	public static string AsFullDateTime(this string value)
	{
		// Keeps seconds but drops fractional seconds, because the format text ends at ss.
		return "CONVERT(datetime, FORMAT(CONVERT(datetime, " + value + "), 'yyyy-MM-dd HH:mm:ss'))";
	}
	public static string AsFullDateTime2(this string value)
	{
		return "CONVERT(datetime2, FORMAT(CONVERT(datetime2, " + value + "), 'yyyy-MM-dd HH:mm:ss'))";
	}
	public static string AsTime(this string value)
	{
		// Only hour and minute text survives FORMAT. The final conversion therefore builds a
		// datetime from a time-only string, and its date part does not come from the input.
		return "CONVERT(datetime, FORMAT(CONVERT(datetime, " + value + "), 'HH:mm'))";
	}
	public static string AsFullTime(this string value)
	{
		// Same as AsTime but keeps seconds in the formatted text.
		return "CONVERT(datetime, FORMAT(CONVERT(datetime, " + value + "), 'HH:mm:ss'))";
	}

	public static string AsDate(this DateTime? value)
	{
		// The DateTime? overloads mirror the string ones above but first render the C# value as a
		// literal through FormatDateLiteral. A null value yields CONVERT(date, NULL), which is
		// NULL.
		return "CONVERT(date, " + FormatDateLiteral(value) + ")";
	}
	public static string AsDateTime(this DateTime? value)
	{
		// The .fff part of the literal is removed again by the minute-level FORMAT, so only year
		// through minute survive.
		return "CONVERT(datetime, FORMAT(CONVERT(datetime, " + FormatDateLiteral(value) + "), 'yyyy-MM-dd HH:mm'))";
	}
	public static string AsDateTime2(this DateTime? value)
	{
		return "CONVERT(datetime2, FORMAT(CONVERT(datetime2, " + FormatDateLiteral(value) + "), 'yyyy-MM-dd HH:mm'))";
	}
	public static string AsFullDateTime(this DateTime? value)
	{
		return "CONVERT(datetime, FORMAT(CONVERT(datetime, " + FormatDateLiteral(value) + "), 'yyyy-MM-dd HH:mm:ss'))";
	}
	public static string AsFullDateTime2(this DateTime? value)
	{
		return "CONVERT(datetime2, FORMAT(CONVERT(datetime2, " + FormatDateLiteral(value) + "), 'yyyy-MM-dd HH:mm:ss'))";
	}
	public static string AsTime(this DateTime? value)
	{
		return "CONVERT(datetime, FORMAT(CONVERT(datetime, " + FormatDateLiteral(value) + "), 'HH:mm'))";
	}
	public static string AsFullTime(this DateTime? value)
	{
		return "CONVERT(datetime, FORMAT(CONVERT(datetime, " + FormatDateLiteral(value) + "), 'HH:mm:ss'))";
	}
	private static string FormatDateLiteral(DateTime? value)
	{
		// Uses the invariant culture so the text does not depend on the app's current culture. The
		// T-separated ISO 8601 form is read the same by SQL Server under any language or
		// DATEFORMAT setting. Precision stops at milliseconds, and null becomes the bare keyword
		// NULL without quotes.
		return value.HasValue ? "'" + value.Value.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture) + "'" : "NULL";
	}
	//* operator ========================================>
	public static string AsPlus(this string value, string newValue)
	{
		// The arithmetic helpers concatenate plain text with no parentheses around the receiver,
		// so SQL precedence applies. "a".AsPlus("b").AsMultiply("c") gives a + b * c, which
		// multiplies before adding.
		return value + " + " + newValue;
	}
	public static string AsPlus(this string value, QueryBuilderCommandModel query)
	{
		// The nested query is closed with End() and parenthesized as a scalar subquery. SQL Server
		// needs it to return a single value in this position.
		return value + " + (" + query.End() + ")";
	}
	public static string AsPlus(this string value, QueryBuilderFieldModel query)
	{
		return value + " + (" + query.End() + ")";
	}
	public static string AsPlus(this string value, QueryBuilderOrderModel query)
	{
		return value + " + (" + query.End() + ")";
	}
	public static string AsPlus(this string value, QueryBuilderGroupModel query)
	{
		return value + " + (" + query.End() + ")";
	}
	/// <summary>
	/// Subtraction follows the same text rules as AsPlus. A subquery operand is parenthesized, but
	/// the receiver is not.
	/// </summary>
	public static string AsMinus(this string value, string newValue)
	{
		return value + " - " + newValue;
	}
	public static string AsMinus(this string value, QueryBuilderCommandModel query)
	{
		return value + " - (" + query.End() + ")";
	}
	public static string AsMinus(this string value, QueryBuilderFieldModel query)
	{
		return value + " - (" + query.End() + ")";
	}
	public static string AsMinus(this string value, QueryBuilderOrderModel query)
	{
		return value + " - (" + query.End() + ")";
	}
	public static string AsMinus(this string value, QueryBuilderGroupModel query)
	{
		return value + " - (" + query.End() + ")";
	}
	/// <summary>
	/// With two integer operands SQL Server performs integer division, so 7 / 2 yields 3. Applying
	/// AsDecimal to one side keeps the fraction.
	/// </summary>
	public static string AsDivide(this string value, string newValue)
	{
		return value + " / " + newValue;
	}
	public static string AsDivide(this string value, QueryBuilderCommandModel query)
	{
		return value + " / (" + query.End() + ")";
	}
	public static string AsDivide(this string value, QueryBuilderFieldModel query)
	{
		return value + " / (" + query.End() + ")";
	}
	public static string AsDivide(this string value, QueryBuilderOrderModel query)
	{
		return value + " / (" + query.End() + ")";
	}
	public static string AsDivide(this string value, QueryBuilderGroupModel query)
	{
		return value + " / (" + query.End() + ")";
	}
	/// <summary>
	/// % yields the remainder, so 7 % 3 gives 1.
	/// </summary>
	public static string AsMod(this string value, string newValue)
	{
		return value + " % " + newValue;
	}
	public static string AsMod(this string value, QueryBuilderCommandModel query)
	{
		return value + " % (" + query.End() + ")";
	}
	public static string AsMod(this string value, QueryBuilderFieldModel query)
	{
		return value + " % (" + query.End() + ")";
	}
	public static string AsMod(this string value, QueryBuilderOrderModel query)
	{
		return value + " % (" + query.End() + ")";
	}
	public static string AsMod(this string value, QueryBuilderGroupModel query)
	{
		return value + " % (" + query.End() + ")";
	}
	/// <summary>
	/// Multiplication binds tighter than the + and - produced by AsPlus and AsMinus when these
	/// helpers are chained.
	/// </summary>
	public static string AsMultiply(this string value, string newValue)
	{
		return value + " * " + newValue;
	}
	public static string AsMultiply(this string value, QueryBuilderCommandModel query)
	{
		return value + " * (" + query.End() + ")";
	}
	public static string AsMultiply(this string value, QueryBuilderFieldModel query)
	{
		return value + " * (" + query.End() + ")";
	}
	public static string AsMultiply(this string value, QueryBuilderOrderModel query)
	{
		return value + " * (" + query.End() + ")";
	}
	public static string AsMultiply(this string value, QueryBuilderGroupModel query)
	{
		return value + " * (" + query.End() + ")";
	}
	//* Function ========================================>
	public static string AsAbs(this string value)
	{
		// ABS of any numeric expression; the receiver is inserted unquoted.
		return "ABS(" + value + ")";
	}

	public static string AsPrice(this string value)
	{
		// FORMAT with 'N0' turns the number into text with group separators and no decimals,
		// rounding halves away. For example 1234.5 becomes 1,235 under an en-US session culture.
		// The result is nvarchar, not a number.
		return "FORMAT(" + value + ", 'N0')";
	}
	/// <summary>
	/// Left-pads an expression to a fixed width using the first character of paddingChar, which
	/// must therefore be non-empty.
	/// </summary>
	public static string AsPadLeft(this string value, string count, string paddingChar)
	{
		// count is converted with ToInt to build a pad run of that length. Trace: value Id, count
		// "5", paddingChar "0" gives RIGHT(CONCAT('00000', Id), 5), so Id 42 becomes 00042. The
		// pad run is quote-escaped, while value and count are inserted raw.
		return $"RIGHT(CONCAT('{EscapeLiteral(paddingChar.ToString().PadLeft(count.ToInt(), paddingChar[0]))}', {value}), {count})";
	}
	public static string AsReplace(this string column, string oldValue, string newValue)
	{
		// oldValue and newValue are inserted without quoting, so they are SQL expressions or
		// literals already quoted, for example built with AsString().
		return $"REPLACE({column}, {oldValue}, {newValue})";
	}
	#endregion

	#region  From End================================================================================
	//* from ============================================>
	public static QueryBuilderFieldModel Limit(this QueryBuilderFieldModel builder, string count)
	{
		// Stores the row cap in the model's Top property instead of writing TOP into SqlCommand,
		// so it can be called on the field stage after the columns are chosen. count is converted
		// with ToInt.
		builder.QueryBuilder.Top = count.ToInt();
		return builder;
	}
	public static QueryBuilderFieldModel Distinct(this QueryBuilderFieldModel builder)
	{
		// Only sets the IsDistinct flag on the shared model; no SQL text is appended here.
		builder.QueryBuilder.IsDistinct = true;
		return builder;
	}
	#endregion

	#region  Filter==================================================================================
	//* when ============================================>
	public static QueryBuilderColumnFilterModel WhenNull(this string whenModel)
	{
		// Each When* on a plain string opens a new CASE expression through WhenFilter. The
		// resulting Builder string starts with " CASE WHEN <column> <operator display text>".
		// Further branches of the same CASE are added with AsWhenField after Then.
		return WhenFilter(whenModel, ComparisonOperatorEnum.IsNull);
	}
	public static QueryBuilderColumnFilterModel WhenNotNull(this string whenModel)
	{
		return WhenFilter(whenModel, ComparisonOperatorEnum.IsNotNull);
	}
	public static QueryBuilderColumnFilterModel WhenEqual(this string whenModel, string value)
	{
		// The value is inserted as raw SQL text. String constants therefore need AsString first,
		// for example "Status".WhenEqual("'A'".
		return WhenFilter(whenModel, ComparisonOperatorEnum.Equal, value);
	}
	public static QueryBuilderColumnFilterModel WhenNotEqual(this string whenModel, string value)
	{
		return WhenFilter(whenModel, ComparisonOperatorEnum.NotEqual, value);
	}
	public static QueryBuilderColumnFilterModel WhenGreaterThan(this string whenModel, string value)
	{
		return WhenFilter(whenModel, ComparisonOperatorEnum.GreaterThan, value);
	}
	public static QueryBuilderColumnFilterModel WhenGreaterThanOrEqualTo(this string whenModel, string value)
	{
		return WhenFilter(whenModel, ComparisonOperatorEnum.GreaterThanOrEqualTo, value);
	}
	public static QueryBuilderColumnFilterModel WhenLessThan(this string whenModel, string value)
	{
		return WhenFilter(whenModel, ComparisonOperatorEnum.LessThan, value);
	}

	public static QueryBuilderColumnFilterModel WhenLessThanOrEqualTo(this string whenModel, string value)
	{
		return WhenFilter(whenModel, ComparisonOperatorEnum.LessThanOrEqualTo, value);
	}

	/// <summary>
	/// The comparison model is closed with End() and its text is placed in parentheses after the
	/// operator, as a subquery operand.
	/// </summary>
	public static QueryBuilderColumnFilterModel WhenEqual(this string whenModel, QueryBuilderComparisonModel query)
	{
		return WhenFilter(whenModel, ComparisonOperatorEnum.Equal, query.QueryBuilder);
	}
	public static QueryBuilderColumnFilterModel WhenNotEqual(this string whenModel, QueryBuilderComparisonModel query)
	{
		return WhenFilter(whenModel, ComparisonOperatorEnum.NotEqual, query.QueryBuilder);
	}
	public static QueryBuilderColumnFilterModel WhenGreaterThan(this string whenModel, QueryBuilderComparisonModel query)
	{
		return WhenFilter(whenModel, ComparisonOperatorEnum.GreaterThan, query.QueryBuilder);
	}
	public static QueryBuilderColumnFilterModel WhenGreaterThanOrEqualTo(this string whenModel, QueryBuilderComparisonModel query)
	{
		return WhenFilter(whenModel, ComparisonOperatorEnum.GreaterThanOrEqualTo, query.QueryBuilder);
	}
	public static QueryBuilderColumnFilterModel WhenLessThan(this string whenModel, QueryBuilderComparisonModel query)
	{
		return WhenFilter(whenModel, ComparisonOperatorEnum.LessThan, query.QueryBuilder);
	}

	public static QueryBuilderColumnFilterModel WhenLessThanOrEqualTo(this string whenModel, QueryBuilderComparisonModel query)
	{
		return WhenFilter(whenModel, ComparisonOperatorEnum.LessThanOrEqualTo, query.QueryBuilder);
	}
	//* QueryBuilderOperatorWhenModel ===================>
	public static QueryBuilderColumnFilterModel WhenNull(this QueryBuilderOperatorWhenModel whenModel)
	{
		return WhenFilter(whenModel.Builder, ComparisonOperatorEnum.IsNull);
	}
	public static QueryBuilderColumnFilterModel WhenNotNull(this QueryBuilderOperatorWhenModel whenModel)
	{
		return WhenFilter(whenModel.Builder, ComparisonOperatorEnum.IsNotNull);
	}
	public static QueryBuilderColumnFilterModel WhenEqual(this QueryBuilderOperatorWhenModel whenModel, string value)
	{
		return WhenFilter(whenModel.Builder, ComparisonOperatorEnum.Equal, value);
	}
	public static QueryBuilderColumnFilterModel WhenNotEqual(this QueryBuilderOperatorWhenModel whenModel, string value)
	{
		return WhenFilter(whenModel.Builder, ComparisonOperatorEnum.NotEqual, value);
	}
	public static QueryBuilderColumnFilterModel WhenGreaterThan(this QueryBuilderOperatorWhenModel whenModel, string value)
	{
		return WhenFilter(whenModel.Builder, ComparisonOperatorEnum.GreaterThan, value);
	}
	public static QueryBuilderColumnFilterModel WhenGreaterThanOrEqualTo(this QueryBuilderOperatorWhenModel whenModel, string value)
	{
		return WhenFilter(whenModel.Builder, ComparisonOperatorEnum.GreaterThanOrEqualTo, value);
	}
	public static QueryBuilderColumnFilterModel WhenLessThan(this QueryBuilderOperatorWhenModel whenModel, string value)
	{
		return WhenFilter(whenModel.Builder, ComparisonOperatorEnum.LessThan, value);
	}

	public static QueryBuilderColumnFilterModel WhenLessThanOrEqualTo(this QueryBuilderOperatorWhenModel whenModel, string value)
	{
		return WhenFilter(whenModel.Builder, ComparisonOperatorEnum.LessThanOrEqualTo, value);
	}

	public static QueryBuilderColumnFilterModel WhenEqual(this QueryBuilderOperatorWhenModel whenModel, QueryBuilderComparisonModel query)
	{
		return WhenFilter(whenModel.Builder, ComparisonOperatorEnum.Equal, query.QueryBuilder);
	}
	public static QueryBuilderColumnFilterModel WhenNotEqual(this QueryBuilderOperatorWhenModel whenModel, QueryBuilderComparisonModel query)
	{
		return WhenFilter(whenModel.Builder, ComparisonOperatorEnum.NotEqual, query.QueryBuilder);
	}
	public static QueryBuilderColumnFilterModel WhenGreaterThan(this QueryBuilderOperatorWhenModel whenModel, QueryBuilderComparisonModel query)
	{
		return WhenFilter(whenModel.Builder, ComparisonOperatorEnum.GreaterThan, query.QueryBuilder);
	}
	public static QueryBuilderColumnFilterModel WhenGreaterThanOrEqualTo(this QueryBuilderOperatorWhenModel whenModel, QueryBuilderComparisonModel query)
	{
		return WhenFilter(whenModel.Builder, ComparisonOperatorEnum.GreaterThanOrEqualTo, query.QueryBuilder);
	}
	public static QueryBuilderColumnFilterModel WhenLessThan(this QueryBuilderOperatorWhenModel whenModel, QueryBuilderComparisonModel query)
	{
		return WhenFilter(whenModel.Builder, ComparisonOperatorEnum.LessThan, query.QueryBuilder);
	}

	public static QueryBuilderColumnFilterModel WhenLessThanOrEqualTo(this QueryBuilderOperatorWhenModel whenModel, QueryBuilderComparisonModel query)
	{
		return WhenFilter(whenModel.Builder, ComparisonOperatorEnum.LessThanOrEqualTo, query.QueryBuilder);
	}
	//* when in  =================================<
	public static QueryBuilderColumnFilterModel WhenIn(this string whenModel, params string[] values)
	{
		// Values are joined with commas inside parentheses, unquoted. "Code".WhenIn("'A'", "'B'")
		// gives " CASE WHEN Code IN ('A','B') ".
		return WhenFilter(whenModel, true, values);
	}
	public static QueryBuilderColumnFilterModel WhenIn(this string whenModel, QueryBuilderComparisonModel query)
	{
		// The subquery forms inline the model's End() text inside the IN parentheses, so the query
		// must return a single column.
		return WhenFilter(whenModel, true, query.QueryBuilder);
	}
	public static QueryBuilderColumnFilterModel WhenIn(this string whenModel, QueryBuilderCommandModel query)
	{
		return WhenFilter(whenModel, true, query.QueryBuilder);
	}
	public static QueryBuilderColumnFilterModel WhenIn(this string whenModel, QueryBuilderOrderModel query)
	{
		return WhenFilter(whenModel, true, query.QueryBuilder);
	}

	/// <summary>
	/// Despite the When prefix, this form writes IN into the shared SqlCommand exactly like IsIn
	/// and does not start a CASE. It returns the Comparison stage.
	/// </summary>
	public static QueryBuilderComparisonModel WhenIn(this QueryBuilderFilterModel builder, params string[] values)
	{
		return ComparisonInFilter(builder, true, values);
	}
	public static QueryBuilderComparisonModel WhenIn(this QueryBuilderFilterModel builder, QueryBuilderComparisonModel query)
	{
		return ComparisonInFilter(builder, true, query);
	}
	public static QueryBuilderComparisonModel WhenIn(this QueryBuilderFilterModel builder, QueryBuilderCommandModel query)
	{
		return ComparisonInFilter(builder, true, query);
	}
	public static QueryBuilderComparisonModel WhenIn(this QueryBuilderFilterModel builder, QueryBuilderOrderModel query)
	{
		return ComparisonInFilter(builder, true, query);
	}
	/// <summary>
	/// NOT IN counterpart of WhenIn: WhenFilter receives false and writes NOT IN into the CASE
	/// condition.
	/// </summary>
	public static QueryBuilderColumnFilterModel WhenNotIn(this string whenModel, params string[] values)
	{
		return WhenFilter(whenModel, false, values);
	}
	public static QueryBuilderColumnFilterModel WhenNotIn(this string whenModel, QueryBuilderComparisonModel query)
	{
		return WhenFilter(whenModel, false, query.QueryBuilder);
	}
	public static QueryBuilderColumnFilterModel WhenNotIn(this string whenModel, QueryBuilderCommandModel query)
	{
		return WhenFilter(whenModel, false, query.QueryBuilder);
	}

	/// <summary>
	/// Writes NOT IN through ComparisonInFilter into the shared SqlCommand, like IsNotIn.
	/// </summary>
	public static QueryBuilderComparisonModel WhenNotIn(this QueryBuilderFilterModel builder, params string[] values)
	{
		return ComparisonInFilter(builder, false, values);
	}
	public static QueryBuilderComparisonModel WhenNotIn(this QueryBuilderFilterModel builder, QueryBuilderComparisonModel query)
	{
		return ComparisonInFilter(builder, false, query);
	}
	public static QueryBuilderComparisonModel WhenNotIn(this QueryBuilderFilterModel builder, QueryBuilderCommandModel query)
	{
		return ComparisonInFilter(builder, false, query);
	}



	//* then ============================================>
	public static QueryBuilderColumnModel AsWhenField(this QueryBuilderThenModel builder, string value)
	{
		// Starts another branch of the current CASE. " WHEN " is added unless the text so far,
		// upper-cased and trimmed, ends with AND or OR, in which case the value joins that open
		// condition. For example, " ... THEN 1" plus "Age" gives " ... THEN 1 WHEN Age". The
		// Column stage returned then takes IsEqual and the other comparisons.
		builder.Builder += (builder.Builder.ToUpper().Trim().EndsWith(" AND") || builder.Builder.Trim().ToUpper().Trim().EndsWith(" OR") ? "" : " WHEN ") + value;
		// Both the incoming wrapper's Builder and the new Column stage now hold the extended
		// string. Strings are immutable, so each stage carries its own copy of the text so far.
		return new QueryBuilderColumnModel { Builder = builder.Builder };
	}

	/// <summary>
	/// Appends the THEN result and returns the Then stage, which allows another WHEN branch through
	/// AsWhenField, an Else, or End.
	/// </summary>
	public static QueryBuilderThenModel Then(this QueryBuilderColumnFilterModel builder, string value)
	{
		builder.Builder += " THEN " + value;
		return new QueryBuilderThenModel { Builder = builder.Builder };
	}

	public static QueryBuilderThenModel Then(this QueryBuilderColumnFilterModel builder, QueryBuilderCommandModel value)
	{
		// A query used as the THEN result is closed with End() and parenthesized, so it acts as a
		// scalar subquery.
		builder.Builder += " THEN  (" + value.End() + ")";
		return new QueryBuilderThenModel { Builder = builder.Builder };
	}
	public static QueryBuilderThenModel Then(this QueryBuilderColumnFilterModel builder, QueryBuilderComparisonModel value)
	{
		builder.Builder += " THEN  (" + value.End() + ")";
		return new QueryBuilderThenModel { Builder = builder.Builder };
	}
	public static QueryBuilderThenModel Then(this QueryBuilderColumnFilterModel builder, QueryBuilderFilterModel value)
	{
		builder.Builder += " THEN  (" + value.End() + ")";
		return new QueryBuilderThenModel { Builder = builder.Builder };
	}
	public static QueryBuilderThenModel Then(this QueryBuilderColumnFilterModel builder, QueryBuilderGroupModel value)
	{
		builder.Builder += " THEN  (" + value.End() + ")";
		return new QueryBuilderThenModel { Builder = builder.Builder };
	}
	public static QueryBuilderThenModel Then(this QueryBuilderColumnFilterModel builder, QueryBuilderOrderModel value)
	{
		builder.Builder += " THEN  (" + value.End() + ")";
		return new QueryBuilderThenModel { Builder = builder.Builder };
	}
	//* QueryBuilderOperatorWhenModel ===================>

	public static QueryBuilderThenModel Then(this QueryBuilderOperatorWhenModel builder, string value)
	{
		// Same as the filter-stage Then, for conditions that ended in an And/Or stage: the
		// accumulated Builder gets THEN and the value.
		builder.Builder += " THEN " + value;
		return new QueryBuilderThenModel { Builder = builder.Builder };
	}

	public static QueryBuilderThenModel Then(this QueryBuilderOperatorWhenModel builder, QueryBuilderCommandModel value)
	{
		builder.Builder += " THEN  (" + value.End() + ")";
		return new QueryBuilderThenModel { Builder = builder.Builder };
	}
	public static QueryBuilderThenModel Then(this QueryBuilderOperatorWhenModel builder, QueryBuilderComparisonModel value)
	{
		builder.Builder += " THEN  (" + value.End() + ")";
		return new QueryBuilderThenModel { Builder = builder.Builder };
	}
	public static QueryBuilderThenModel Then(this QueryBuilderOperatorWhenModel builder, QueryBuilderFilterModel value)
	{
		builder.Builder += " THEN  (" + value.End() + ")";
		return new QueryBuilderThenModel { Builder = builder.Builder };
	}
	public static QueryBuilderThenModel Then(this QueryBuilderOperatorWhenModel builder, QueryBuilderGroupModel value)
	{
		builder.Builder += " THEN  (" + value.End() + ")";
		return new QueryBuilderThenModel { Builder = builder.Builder };
	}
	public static QueryBuilderThenModel Then(this QueryBuilderOperatorWhenModel builder, QueryBuilderOrderModel value)
	{
		builder.Builder += " THEN  (" + value.End() + ")";
		return new QueryBuilderThenModel { Builder = builder.Builder };
	}

	//* else ============================================>
	public static QueryBuilderThenModel Else(this QueryBuilderThenModel builder, string value)
	{
		// Appends the ELSE default and keeps the Then stage type, so End can close the CASE right
		// after.
		builder.Builder += " ELSE " + value;
		return new QueryBuilderThenModel { Builder = builder.Builder };
	}
	public static QueryBuilderThenModel Else(this QueryBuilderThenModel builder, QueryBuilderCommandModel value)
	{
		// Query defaults are parenthesized after End(), like the THEN forms.
		builder.Builder += " ELSE  (" + value.End() + ")";
		return new QueryBuilderThenModel { Builder = builder.Builder };
	}
	public static QueryBuilderThenModel Else(this QueryBuilderThenModel builder, QueryBuilderComparisonModel value)
	{
		builder.Builder += " ELSE  (" + value.End() + ")";
		return new QueryBuilderThenModel { Builder = builder.Builder };
	}
	public static QueryBuilderThenModel Else(this QueryBuilderThenModel builder, QueryBuilderFilterModel value)
	{
		builder.Builder += " ELSE  (" + value.End() + ")";
		return new QueryBuilderThenModel { Builder = builder.Builder };
	}
	public static QueryBuilderThenModel Else(this QueryBuilderThenModel builder, QueryBuilderGroupModel value)
	{
		builder.Builder += " ELSE  (" + value.End() + ")";
		return new QueryBuilderThenModel { Builder = builder.Builder };
	}
	public static QueryBuilderThenModel Else(this QueryBuilderThenModel builder, QueryBuilderOrderModel value)
	{
		builder.Builder += " ELSE  (" + value.End() + ")";
		return new QueryBuilderThenModel { Builder = builder.Builder };
	}
	//* end =============================================>
	public static string End(this QueryBuilderThenModel builder)
	{
		// Closes the CASE and returns its finished text. Trace:
		// "Age".WhenGreaterThan("17").Then("'adult'").Else("'minor'").End() gives " CASE WHEN Age
		// <GreaterThan display text> 17  THEN 'adult' ELSE 'minor' END ". The result is a plain
		// string that can be used as a field or passed to AsAlias.
		builder.Builder += " END ";
		return builder.Builder;
	}
	//* order - group ===================================>
	public static string AsAsc(this string column)
	{
		// Direction suffixes for OrderBy arguments, for example OrderBy("Name".AsDesc(), "Id")
		// gives ORDER BY Name DESC,Id.
		column += " ASC";
		return column;
	}
	public static string AsDesc(this string column)
	{
		column += " DESC";
		return column;
	}


	//* dotnet function =================================>
	public static string AsIsNull(this string column, string value)
	{
		// ISNULL returns the second argument when the first is NULL. Both arguments are raw
		// expressions.
		column = $"ISNULL({column}, {value})";
		return column;
	}
	public static string AsSubstr(this string column, string start, string length)
	{
		// SUBSTRING positions are 1-based in SQL Server, so AsSubstr("1", "3") takes the first
		// three characters.
		return $"SUBSTRING({column},{start},{length})";
	}
	public static string AsIndexOf(this string column, string value, string start)
	{
		// The search value is quoted and escaped here, while the column and start are raw.
		// CHARINDEX returns a 1-based position, or 0 when the value is not found.
		return $"CHARINDEX('{EscapeLiteral(value)}',{column},{start})";
	}
	public static string AsDateDiff(this string column, string interval, string endDate)
	{
		// The receiver is the start date and endDate the end. interval is an unquoted datepart
		// keyword such as day. DATEDIFF counts boundaries crossed, so 23:59 to 00:01 on the next
		// day counts 1 day.
		return $"DATEDIFF({interval},{column},{endDate})";
	}
	public static string AsLeft(this string column, string length)
	{
		// LEFT and RIGHT take a character count; the length text is inserted raw.
		return $"LEFT({column},{length})";
	}
	public static string AsRight(this string column, string length)
	{
		return $"RIGHT({column},{length})";
	}
	public static string AsIsNull(this QueryBuilderCommandModel query, string value)
	{
		// Here the subquery is the checked value: it is closed with End(), parenthesized, and
		// falls back to value when it returns NULL or no row.
		var queryValue = "(" + query.End() + ")";
		return $"ISNULL({queryValue}, {value})";
	}
	public static string AsIsNull(this string value, QueryBuilderCommandModel query)
	{
		// The reverse order: the plain expression is checked first and the parenthesized subquery
		// is the fallback.
		var queryValue = "(" + query.End() + ")";
		return $"ISNULL({value}, {queryValue})";
	}
	public static string AsIsNull(this QueryBuilderComparisonModel query, string value)
	{
		var queryValue = "(" + query.End() + ")";
		return $"ISNULL({queryValue}, {value})";
	}
	public static string AsIsNull(this string value, QueryBuilderComparisonModel query)
	{
		var queryValue = "(" + query.End() + ")";
		return $"ISNULL({value}, {queryValue})";
	}

	//*========================================================>
	public static string AsNullIf(this string value, string newValue)
	{
		// NULLIF returns NULL when both sides are equal. A common use is guarding a division:
		// "x".AsDivide("y".AsNullIf("0")) gives x / NULLIF(y, 0), which yields NULL instead of a
		// divide-by-zero error.
		return $"NULLIF({value}, {newValue})";
	}
	public static string AsConcat(this string column, string value)
	{
		// CONCAT treats NULL arguments as empty strings, unlike the + operator that AsPlus
		// produces.
		return $"CONCAT({column},{value})";
	}
	#endregion

	#region  From and view===========================================================================
	//* get enum value name =============================>
	public static string GetDisplayName(this Enum enumValue)
	{
		// GetAttributeOfType comes from the Microsoft.OpenApi.Extensions import and reads the
		// attribute from the enum member.
		var displayAttribute = enumValue.GetAttributeOfType<DisplayAttribute>();

		return displayAttribute != null ? displayAttribute.Name : enumValue.ToString();
	}

	/// <summary>
	/// Starts the table part of a SELECT. The table text is inserted raw and may carry an alias,
	/// such as "Users u". The chain moves to the Command stage, where joins, Where, grouping and
	/// ordering become available.
	/// </summary>
	public static QueryBuilderCommandModel From(this QueryBuilderFieldModel builder, string tableName)
	{
		// The leading space keeps FROM apart from the field list already in SqlCommand. The
		// trailing space after the table lets later joins and hints append without a separator of
		// their own.
		builder.QueryBuilder.SqlCommand.Append(" FROM ");
		builder.QueryBuilder.SqlCommand.Append(tableName + " ");
		return new QueryBuilderCommandModel { QueryBuilder = builder.QueryBuilder };
	}

	public static QueryBuilderCommandModel From(this QueryBuilderFieldModel builder, QueryBuilderCommandModel query)
	{
		// A nested query becomes a derived table: its End() text is wrapped in parentheses. SQL
		// Server requires an alias for a derived table, which AsAlias on the returned Command
		// stage supplies.
		var tableName = "(" + query.End() + ")";
		builder.QueryBuilder.SqlCommand.Append(" FROM ");
		builder.QueryBuilder.SqlCommand.Append(tableName + " ");
		return new QueryBuilderCommandModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderCommandModel From(this QueryBuilderFieldModel builder, QueryBuilderComparisonModel query)
	{
		var tableName = "(" + query.End() + ")";
		builder.QueryBuilder.SqlCommand.Append(" FROM ");
		builder.QueryBuilder.SqlCommand.Append(tableName + " ");
		return new QueryBuilderCommandModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderCommandModel From(this QueryBuilderFieldModel builder, QueryBuilderGroupModel query)
	{
		var tableName = "(" + query.End() + ")";
		builder.QueryBuilder.SqlCommand.Append(" FROM ");
		builder.QueryBuilder.SqlCommand.Append(tableName + " ");
		return new QueryBuilderCommandModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderCommandModel From(this QueryBuilderFieldModel builder, QueryBuilderOrderModel query)
	{
		var tableName = "(" + query.End() + ")";
		builder.QueryBuilder.SqlCommand.Append(" FROM ");
		builder.QueryBuilder.SqlCommand.Append(tableName + " ");
		return new QueryBuilderCommandModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderCommandModel From(this QueryBuilderFieldModel builder, QueryBuilderViewCommandModel query)
	{
		var tableName = "(" + query.End() + ")";
		builder.QueryBuilder.SqlCommand.Append(" FROM ");
		builder.QueryBuilder.SqlCommand.Append(tableName + " ");
		return new QueryBuilderCommandModel { QueryBuilder = builder.QueryBuilder };
	}

	/// <summary>
	/// ToView changes no text. It only retypes the same QueryBuilder so it can be used as a
	/// parenthesized derived table through AsAlias, From, the joins or Union.
	/// </summary>
	public static QueryBuilderViewCommandModel ToView(this QueryBuilderFieldModel builder)
	{
		return new QueryBuilderViewCommandModel { QueryBuilder = builder.QueryBuilder };
	}

	public static QueryBuilderViewCommandModel ToView(this QueryBuilderCommandModel builder)
	{
		return new QueryBuilderViewCommandModel { QueryBuilder = builder.QueryBuilder };
	}

	public static QueryBuilderViewCommandModel ToView(this QueryBuilderComparisonModel builder)
	{
		return new QueryBuilderViewCommandModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderViewCommandModel ToView(this QueryBuilderGroupModel builder)
	{
		return new QueryBuilderViewCommandModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderViewCommandModel ToView(this QueryBuilderOrderModel builder)
	{
		return new QueryBuilderViewCommandModel { QueryBuilder = builder.QueryBuilder };
	}
	#endregion

	#region  Join====================================================================================
	//* three type Instructions 1 =======================>
	public static QueryBuilderJoinModel InnerJoin(this QueryBuilderCommandModel builder, string tableName)
	{
		// The join verbs all delegate to the private Join helpers with a JoinTypeEnum value. The
		// emitted keyword is that value's display text, followed by the raw table name.
		return builder.Join(tableName, JoinTypeEnum.InnerJoin);
	}
	public static QueryBuilderJoinModel LeftJoin(this QueryBuilderCommandModel builder, string tableName)
	{
		return builder.Join(tableName, JoinTypeEnum.LeftJoin);
	}
	public static QueryBuilderJoinModel RightJoin(this QueryBuilderCommandModel builder, string tableName)
	{
		return builder.Join(tableName, JoinTypeEnum.RightJoin);
	}
	public static QueryBuilderJoinModel FullJoin(this QueryBuilderCommandModel builder, string tableName)
	{
		return builder.Join(tableName, JoinTypeEnum.FullJoin);
	}
	/// <summary>
	/// Cross joins go to CsJoin and return the Cross stage, which has no On and is finished by
	/// AsAlias.
	/// </summary>
	public static QueryBuilderCrossModel CrossJoin(this QueryBuilderCommandModel builder, string tableName)
	{
		return builder.CsJoin(tableName);
	}
	//* QueryBuilderModel ============================<
	public static QueryBuilderJoinModel InnerJoin(this QueryBuilderCommandModel builder, QueryBuilderModel query)
	{
		// Overloads taking a QueryBuilderModel pass it as is. The stage-model overloads below pass
		// their inner QueryBuilder. Both reach JoinBuilder, which inlines the nested query's End()
		// text in parentheses.
		return builder.Join(query, JoinTypeEnum.InnerJoin);
	}
	public static QueryBuilderJoinModel LeftJoin(this QueryBuilderCommandModel builder, QueryBuilderModel query)
	{
		return builder.Join(query, JoinTypeEnum.LeftJoin);
	}
	public static QueryBuilderJoinModel RightJoin(this QueryBuilderCommandModel builder, QueryBuilderModel query)
	{
		return builder.Join(query, JoinTypeEnum.RightJoin);
	}
	public static QueryBuilderJoinModel FullJoin(this QueryBuilderCommandModel builder, QueryBuilderModel query)
	{
		return builder.Join(query, JoinTypeEnum.FullJoin);
	}
	public static QueryBuilderCrossModel CrossJoin(this QueryBuilderCommandModel builder, QueryBuilderModel query)
	{
		return builder.CsJoin(query);
	}
	//* Command ======================================<
	public static QueryBuilderJoinModel InnerJoin(this QueryBuilderCommandModel builder, QueryBuilderCommandModel query)
	{
		// A command-stage query joined as a subquery becomes "(<query>)". It then typically needs
		// AsAlias before On so its columns can be referenced.
		return builder.Join(query.QueryBuilder, JoinTypeEnum.InnerJoin);
	}
	public static QueryBuilderJoinModel LeftJoin(this QueryBuilderCommandModel builder, QueryBuilderCommandModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.LeftJoin);
	}
	public static QueryBuilderJoinModel RightJoin(this QueryBuilderCommandModel builder, QueryBuilderCommandModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.RightJoin);
	}
	public static QueryBuilderJoinModel FullJoin(this QueryBuilderCommandModel builder, QueryBuilderCommandModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.FullJoin);
	}
	public static QueryBuilderCrossModel CrossJoin(this QueryBuilderCommandModel builder, QueryBuilderCommandModel query)
	{
		return builder.CsJoin(query.QueryBuilder);
	}
	//* Comparison ===================================<
	public static QueryBuilderJoinModel InnerJoin(this QueryBuilderCommandModel builder, QueryBuilderComparisonModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.InnerJoin);
	}
	public static QueryBuilderJoinModel LeftJoin(this QueryBuilderCommandModel builder, QueryBuilderComparisonModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.LeftJoin);
	}
	public static QueryBuilderJoinModel RightJoin(this QueryBuilderCommandModel builder, QueryBuilderComparisonModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.RightJoin);
	}
	public static QueryBuilderJoinModel FullJoin(this QueryBuilderCommandModel builder, QueryBuilderComparisonModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.FullJoin);
	}
	public static QueryBuilderCrossModel CrossJoin(this QueryBuilderCommandModel builder, QueryBuilderComparisonModel query)
	{
		return builder.CsJoin(query.QueryBuilder);
	}
	//* Order ========================================<
	public static QueryBuilderJoinModel InnerJoin(this QueryBuilderCommandModel builder, QueryBuilderOrderModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.InnerJoin);
	}
	public static QueryBuilderJoinModel LeftJoin(this QueryBuilderCommandModel builder, QueryBuilderOrderModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.LeftJoin);
	}
	public static QueryBuilderJoinModel RightJoin(this QueryBuilderCommandModel builder, QueryBuilderOrderModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.RightJoin);
	}
	public static QueryBuilderJoinModel FullJoin(this QueryBuilderCommandModel builder, QueryBuilderOrderModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.FullJoin);
	}
	public static QueryBuilderCrossModel CrossJoin(this QueryBuilderCommandModel builder, QueryBuilderOrderModel query)
	{
		return builder.CsJoin(query.QueryBuilder);
	}
	//* Group ========================================<
	public static QueryBuilderJoinModel InnerJoin(this QueryBuilderCommandModel builder, QueryBuilderGroupModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.InnerJoin);
	}
	public static QueryBuilderJoinModel LeftJoin(this QueryBuilderCommandModel builder, QueryBuilderGroupModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.LeftJoin);
	}
	public static QueryBuilderJoinModel RightJoin(this QueryBuilderCommandModel builder, QueryBuilderGroupModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.RightJoin);
	}
	public static QueryBuilderJoinModel FullJoin(this QueryBuilderCommandModel builder, QueryBuilderGroupModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.FullJoin);
	}
	public static QueryBuilderCrossModel CrossJoin(this QueryBuilderCommandModel builder, QueryBuilderGroupModel query)
	{
		return builder.CsJoin(query.QueryBuilder);
	}
	//* View =========================================<
	public static QueryBuilderJoinModel InnerJoin(this QueryBuilderCommandModel builder, QueryBuilderViewCommandModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.InnerJoin);
	}
	public static QueryBuilderJoinModel LeftJoin(this QueryBuilderCommandModel builder, QueryBuilderViewCommandModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.LeftJoin);
	}
	public static QueryBuilderJoinModel RightJoin(this QueryBuilderCommandModel builder, QueryBuilderViewCommandModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.RightJoin);
	}
	public static QueryBuilderJoinModel FullJoin(this QueryBuilderCommandModel builder, QueryBuilderViewCommandModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.FullJoin);
	}
	public static QueryBuilderCrossModel CrossJoin(this QueryBuilderCommandModel builder, QueryBuilderViewCommandModel query)
	{
		return builder.CsJoin(query.QueryBuilder);
	}



	//* three type Instructions 2 =======================>
	public static QueryBuilderJoinModel InnerJoin(this QueryBuilderComparisonModel builder, string tableName)
	{
		// The Comparison-stage overloads allow a further join after an ON condition. For example,
		// From("A a").InnerJoin("B b").On("a.Id").IsEqual("b.AId").LeftJoin("C c") keeps appending
		// to one SqlCommand.
		return builder.Join(tableName, JoinTypeEnum.InnerJoin);
	}
	public static QueryBuilderJoinModel LeftJoin(this QueryBuilderComparisonModel builder, string tableName)
	{
		return builder.Join(tableName, JoinTypeEnum.LeftJoin);
	}
	public static QueryBuilderJoinModel RightJoin(this QueryBuilderComparisonModel builder, string tableName)
	{
		return builder.Join(tableName, JoinTypeEnum.RightJoin);
	}
	public static QueryBuilderJoinModel FullJoin(this QueryBuilderComparisonModel builder, string tableName)
	{
		return builder.Join(tableName, JoinTypeEnum.FullJoin);
	}
	public static QueryBuilderCrossModel CrossJoin(this QueryBuilderComparisonModel builder, string tableName)
	{
		return builder.CsJoin(tableName);
	}

	//* Command ======================================<
	public static QueryBuilderJoinModel InnerJoin(this QueryBuilderComparisonModel builder, QueryBuilderCommandModel query)
	{
		// Same subquery join path as the Command-stage overloads, reached after a comparison.
		return builder.Join(query.QueryBuilder, JoinTypeEnum.InnerJoin);
	}
	public static QueryBuilderJoinModel LeftJoin(this QueryBuilderComparisonModel builder, QueryBuilderCommandModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.LeftJoin);
	}
	public static QueryBuilderJoinModel RightJoin(this QueryBuilderComparisonModel builder, QueryBuilderCommandModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.RightJoin);
	}
	public static QueryBuilderJoinModel FullJoin(this QueryBuilderComparisonModel builder, QueryBuilderCommandModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.FullJoin);
	}
	public static QueryBuilderCrossModel CrossJoin(this QueryBuilderComparisonModel builder, QueryBuilderCommandModel query)
	{
		return builder.CsJoin(query.QueryBuilder);
	}
	//* Comparison ===================================<
	public static QueryBuilderJoinModel InnerJoin(this QueryBuilderComparisonModel builder, QueryBuilderComparisonModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.InnerJoin);
	}
	public static QueryBuilderJoinModel LeftJoin(this QueryBuilderComparisonModel builder, QueryBuilderComparisonModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.LeftJoin);
	}
	public static QueryBuilderJoinModel RightJoin(this QueryBuilderComparisonModel builder, QueryBuilderComparisonModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.RightJoin);
	}
	public static QueryBuilderJoinModel FullJoin(this QueryBuilderComparisonModel builder, QueryBuilderComparisonModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.FullJoin);
	}
	public static QueryBuilderCrossModel CrossJoin(this QueryBuilderComparisonModel builder, QueryBuilderComparisonModel query)
	{
		return builder.CsJoin(query.QueryBuilder);
	}
	//* Group ========================================<
	public static QueryBuilderJoinModel InnerJoin(this QueryBuilderComparisonModel builder, QueryBuilderGroupModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.InnerJoin);
	}
	public static QueryBuilderJoinModel LeftJoin(this QueryBuilderComparisonModel builder, QueryBuilderGroupModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.LeftJoin);
	}
	public static QueryBuilderJoinModel RightJoin(this QueryBuilderComparisonModel builder, QueryBuilderGroupModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.RightJoin);
	}
	public static QueryBuilderJoinModel FullJoin(this QueryBuilderComparisonModel builder, QueryBuilderGroupModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.FullJoin);
	}
	public static QueryBuilderCrossModel CrossJoin(this QueryBuilderComparisonModel builder, QueryBuilderGroupModel query)
	{
		return builder.CsJoin(query.QueryBuilder);
	}
	//* View =========================================<
	public static QueryBuilderJoinModel InnerJoin(this QueryBuilderComparisonModel builder, QueryBuilderViewCommandModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.InnerJoin);
	}
	public static QueryBuilderJoinModel LeftJoin(this QueryBuilderComparisonModel builder, QueryBuilderViewCommandModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.LeftJoin);
	}
	public static QueryBuilderJoinModel RightJoin(this QueryBuilderComparisonModel builder, QueryBuilderViewCommandModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.RightJoin);
	}
	public static QueryBuilderJoinModel FullJoin(this QueryBuilderComparisonModel builder, QueryBuilderViewCommandModel query)
	{
		return builder.Join(query.QueryBuilder, JoinTypeEnum.FullJoin);
	}
	public static QueryBuilderCrossModel CrossJoin(this QueryBuilderComparisonModel builder, QueryBuilderViewCommandModel query)
	{
		return builder.CsJoin(query.QueryBuilder);
	}
	#endregion


	#region  Union and Annex=========================================================================
	//* Union ===========================================>
	public static QueryBuilderCommandModel Union(this QueryBuilderFieldModel builder, QueryBuilderFieldModel query)
	{
		// Appends UNION followed by the other query's End() text, without parentheses. UNION
		// removes duplicate rows across both sides in SQL Server. Field and Command receivers
		// continue as a Command stage.
		builder.QueryBuilder.SqlCommand.Append(" UNION " + query.End());
		return new QueryBuilderCommandModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderCommandModel Union(this QueryBuilderFieldModel builder, QueryBuilderCommandModel query)
	{
		builder.QueryBuilder.SqlCommand.Append(" UNION " + query.End());
		return new QueryBuilderCommandModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderCommandModel Union(this QueryBuilderFieldModel builder, QueryBuilderComparisonModel query)
	{
		builder.QueryBuilder.SqlCommand.Append(" UNION " + query.End());
		return new QueryBuilderCommandModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderCommandModel Union(this QueryBuilderFieldModel builder, QueryBuilderGroupModel query)
	{
		builder.QueryBuilder.SqlCommand.Append(" UNION " + query.End());
		return new QueryBuilderCommandModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderCommandModel Union(this QueryBuilderFieldModel builder, QueryBuilderViewCommandModel query)
	{
		builder.QueryBuilder.SqlCommand.Append(" UNION " + query.End());
		return new QueryBuilderCommandModel { QueryBuilder = builder.QueryBuilder };
	}


	/// <summary>
	/// Command-stage unions behave the same and keep the Command stage, so a chain can add more
	/// unions or an OrderBy afterwards.
	/// </summary>
	public static QueryBuilderCommandModel Union(this QueryBuilderCommandModel builder, QueryBuilderFieldModel query)
	{
		builder.QueryBuilder.SqlCommand.Append(" UNION " + query.End());
		return new QueryBuilderCommandModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderCommandModel Union(this QueryBuilderCommandModel builder, QueryBuilderCommandModel query)
	{
		builder.QueryBuilder.SqlCommand.Append(" UNION " + query.End());
		return new QueryBuilderCommandModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderCommandModel Union(this QueryBuilderCommandModel builder, QueryBuilderComparisonModel query)
	{
		builder.QueryBuilder.SqlCommand.Append(" UNION " + query.End());
		return new QueryBuilderCommandModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderCommandModel Union(this QueryBuilderCommandModel builder, QueryBuilderGroupModel query)
	{
		builder.QueryBuilder.SqlCommand.Append(" UNION " + query.End());
		return new QueryBuilderCommandModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderCommandModel Union(this QueryBuilderCommandModel builder, QueryBuilderViewCommandModel query)
	{
		builder.QueryBuilder.SqlCommand.Append(" UNION " + query.End());
		return new QueryBuilderCommandModel { QueryBuilder = builder.QueryBuilder };
	}


	/// <summary>
	/// Comparison-stage unions keep the Comparison stage, so And/Or or further unions can follow.
	/// </summary>
	public static QueryBuilderComparisonModel Union(this QueryBuilderComparisonModel builder, QueryBuilderFieldModel query)
	{
		builder.QueryBuilder.SqlCommand.Append(" UNION " + query.End());
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderComparisonModel Union(this QueryBuilderComparisonModel builder, QueryBuilderCommandModel query)
	{
		builder.QueryBuilder.SqlCommand.Append(" UNION " + query.End());
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderComparisonModel Union(this QueryBuilderComparisonModel builder, QueryBuilderComparisonModel query)
	{
		builder.QueryBuilder.SqlCommand.Append(" UNION " + query.End());
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderComparisonModel Union(this QueryBuilderComparisonModel builder, QueryBuilderGroupModel query)
	{
		builder.QueryBuilder.SqlCommand.Append(" UNION " + query.End());
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderComparisonModel Union(this QueryBuilderComparisonModel builder, QueryBuilderViewCommandModel query)
	{
		builder.QueryBuilder.SqlCommand.Append(" UNION " + query.End());
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}


	/// <summary>
	/// Group-stage unions also return a Comparison stage; only the text appended is shared with the
	/// other forms.
	/// </summary>
	public static QueryBuilderComparisonModel Union(this QueryBuilderGroupModel builder, QueryBuilderFieldModel query)
	{
		builder.QueryBuilder.SqlCommand.Append(" UNION " + query.End());
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderComparisonModel Union(this QueryBuilderGroupModel builder, QueryBuilderCommandModel query)
	{
		builder.QueryBuilder.SqlCommand.Append(" UNION " + query.End());
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderComparisonModel Union(this QueryBuilderGroupModel builder, QueryBuilderComparisonModel query)
	{
		builder.QueryBuilder.SqlCommand.Append(" UNION " + query.End());
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderComparisonModel Union(this QueryBuilderGroupModel builder, QueryBuilderGroupModel query)
	{
		builder.QueryBuilder.SqlCommand.Append(" UNION " + query.End());
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderComparisonModel Union(this QueryBuilderGroupModel builder, QueryBuilderViewCommandModel query)
	{
		builder.QueryBuilder.SqlCommand.Append(" UNION " + query.End());
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}
	#endregion

	#region  Filter==================================================================================
	//* On ==============================================>
	public static QueryBuilderOnModel On(this QueryBuilderJoinModel builder, string value)
	{
		// Writes ON and its left operand. A comparison from the On stage completes the condition:
		// On("a.Id").IsEqual("b.AId") gives " ON a.Id <Equal display text> b.AId ".
		builder.QueryBuilder.SqlCommand.Append(" ON " + value + " ");
		return new QueryBuilderOnModel { QueryBuilder = builder.QueryBuilder };
	}

	/// <summary>
	/// Same as the Join-stage On but reached after AsAlias or WithNoLock on the joined table.
	/// </summary>
	public static QueryBuilderOnModel On(this QueryBuilderJoinAliasModel builder, string value)
	{
		builder.QueryBuilder.SqlCommand.Append(" ON " + value + " ");
		return new QueryBuilderOnModel { QueryBuilder = builder.QueryBuilder };
	}
	//* And Or ==========================================>
	public static QueryBuilderOperatorModel And(this QueryBuilderComparisonModel builder)
	{
		// Appends a connective and moves to the Operator stage, where Filter, StartPz or Exists
		// must follow before another comparison.
		builder.QueryBuilder.SqlCommand.Append(" AND ");
		return new QueryBuilderOperatorModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderOperatorModel Or(this QueryBuilderComparisonModel builder)
	{
		builder.QueryBuilder.SqlCommand.Append(" OR ");
		return new QueryBuilderOperatorModel { QueryBuilder = builder.QueryBuilder };
	}

	public static QueryBuilderParantezModel StartPz(this QueryBuilderOperatorModel builder)
	{
		// Opens a parenthesized group. Another StartPz may nest inside it, and EndPz is offered
		// only on the Comparison stage, so a group closes after a complete comparison. The number
		// of opens and closes is not tracked.
		builder.QueryBuilder.SqlCommand.Append(" ( ");
		return new QueryBuilderParantezModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderParantezModel StartPz(this QueryBuilderParantezModel builder)
	{
		builder.QueryBuilder.SqlCommand.Append(" ( ");
		return new QueryBuilderParantezModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderComparisonModel EndPz(this QueryBuilderComparisonModel builder)
	{
		// Closing returns a Comparison stage, so the group can be followed by And/Or, joins,
		// grouping or ordering like any single comparison.
		builder.QueryBuilder.SqlCommand.Append(" ) ");
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}


	//* ================================================>
	public static QueryBuilderOperatorWhenModel And(this QueryBuilderColumnFilterModel builder)
	{
		// The CASE-condition connectives extend the Builder string instead of SqlCommand and
		// return the OperatorWhen stage. From there Filter supplies the next left operand.
		builder.Builder += " AND "; return new QueryBuilderOperatorWhenModel { Builder = builder.Builder };
	}
	public static QueryBuilderOperatorWhenModel Or(this QueryBuilderColumnFilterModel builder)
	{
		builder.Builder += " OR "; return new QueryBuilderOperatorWhenModel { Builder = builder.Builder };
	}
	//* ================================================>
	public static QueryBuilderOperatorWhenModel And(this QueryBuilderOperatorWhenModel builder)
	{
		builder.Builder += " AND "; return new QueryBuilderOperatorWhenModel { Builder = builder.Builder };
	}
	public static QueryBuilderOperatorWhenModel Or(this QueryBuilderOperatorWhenModel builder)
	{
		builder.Builder += " OR "; return new QueryBuilderOperatorWhenModel { Builder = builder.Builder };
	}
	//* ================================================>
	public static QueryBuilderOperatorWhenModel StartPz(this QueryBuilderOperatorWhenModel builder)
	{
		// Parentheses inside a CASE condition are plain text in Builder. Balancing them is left to
		// the chain, as with the SqlCommand forms.
		builder.Builder += " ( "; return new QueryBuilderOperatorWhenModel { Builder = builder.Builder };
	}
	public static QueryBuilderOperatorWhenModel StartPz(this QueryBuilderColumnFilterModel builder)
	{
		builder.Builder += " ( "; return new QueryBuilderOperatorWhenModel { Builder = builder.Builder };
	}

	public static QueryBuilderOperatorWhenModel EndPz(this QueryBuilderColumnFilterModel builder)
	{
		builder.Builder += " ) "; return new QueryBuilderOperatorWhenModel { Builder = builder.Builder };
	}
	public static QueryBuilderOperatorWhenModel EndPz(this QueryBuilderOperatorWhenModel builder)
	{
		builder.Builder += " ) "; return new QueryBuilderOperatorWhenModel { Builder = builder.Builder };
	}
	//* Filter ==========================================>
	public static QueryBuilderFilterModel Filter(this QueryBuilderOperatorModel builder, string value)
	{
		// Writes the left operand of the next condition after an And/Or or an opening parenthesis.
		// The Filter stage then requires one of the Is* comparisons.
		builder.QueryBuilder.SqlCommand.Append(value + " ");
		return new QueryBuilderFilterModel { QueryBuilder = builder.QueryBuilder };
	}
	public static QueryBuilderFilterModel Filter(this QueryBuilderParantezModel builder, string value)
	{
		builder.QueryBuilder.SqlCommand.Append(value + " ");
		return new QueryBuilderFilterModel { QueryBuilder = builder.QueryBuilder };
	}
	//* ================================================>
	public static QueryBuilderColumnModel Filter(this QueryBuilderOperatorWhenModel builder, string value)
	{
		// Left operand for the next CASE condition; the Column stage returned takes the Is*
		// comparisons that produce a ColumnFilter.
		builder.Builder += value + " ";
		return new QueryBuilderColumnModel { Builder = builder.Builder };
	}
	public static QueryBuilderColumnModel Filter(this QueryBuilderOperatorWhenModel builder, QueryBuilderCommandModel value)
	{
		// A query used as the left operand is closed with End() and parenthesized, then appended
		// through the private string Filter.
		var Value = "(" + value.End() + ")";
		return builder.Builder.Filter(Value);
	}
	public static QueryBuilderColumnModel Filter(this QueryBuilderOperatorWhenModel builder, QueryBuilderComparisonModel value)
	{
		var Value = "(" + value.End() + ")";
		return builder.Builder.Filter(Value);
	}
	public static QueryBuilderColumnModel Filter(this QueryBuilderOperatorWhenModel builder, QueryBuilderFilterModel value)
	{
		var Value = "(" + value.End() + ")";
		return builder.Builder.Filter(Value);
	}
	public static QueryBuilderColumnModel Filter(this QueryBuilderOperatorWhenModel builder, QueryBuilderGroupModel value)
	{
		var Value = "(" + value.End() + ")";
		return builder.Builder.Filter(Value);
	}
	public static QueryBuilderColumnModel Filter(this QueryBuilderOperatorWhenModel builder, QueryBuilderOrderModel value)
	{
		var Value = "(" + value.End() + ")";
		return builder.Builder.Filter(Value);
	}


	public static QueryBuilderFilterModel Where(this QueryBuilderCommandModel builder, string value)
	{
		// Wraps the shared model in an Operator stage and calls the private Filter with isWhere
		// set, so " WHERE value " is written. The value is the left operand, and a comparison must
		// follow.
		return new QueryBuilderOperatorModel { QueryBuilder = builder.QueryBuilder }.Filter(value, true);
	}
	public static QueryBuilderFilterModel Where(this QueryBuilderComparisonModel builder, string value)
	{
		return new QueryBuilderOperatorModel { QueryBuilder = builder.QueryBuilder }.Filter(value, true);
	}
	public static QueryBuilderFilterModel Where(this QueryBuilderSetModel builder, string value)
	{
		// On the Set stage, the WHERE restricts the UPDATE that the earlier Set calls described.
		return new QueryBuilderOperatorModel { QueryBuilder = builder.QueryBuilder }.Filter(value, true);
	}
	//* having ==========================================>
	public static QueryBuilderFilterModel Having(this QueryBuilderGroupModel builder, string value)
	{
		// HAVING is reachable only from the Group stage, so it always follows GROUP BY. isWhere is
		// false, so no WHERE is written alongside it.
		return new QueryBuilderOperatorModel { QueryBuilder = builder.QueryBuilder }.Filter(value, false, true);
	}
	//* Group by ========================================>
	public static QueryBuilderGroupModel GroupBy(this QueryBuilderGroupModel builder, params string[] value)
	{
		// The GroupBy overloads all funnel into GroupingBy, which writes the columns comma-joined
		// after GROUP BY.
		return builder.QueryBuilder.GroupingBy(value);
	}
	public static QueryBuilderGroupModel GroupBy(this QueryBuilderCommandModel builder, params string[] value)
	{
		return builder.QueryBuilder.GroupingBy(value);
	}
	public static QueryBuilderGroupModel GroupBy(this QueryBuilderComparisonModel builder, params string[] value)
	{
		return builder.QueryBuilder.GroupingBy(value);
	}
	//* Exists===========================================>
	public static QueryBuilderComparisonModel Exists(this QueryBuilderOperatorModel builder, QueryBuilderCommandModel query)
	{
		// Exists is offered only on the Operator stage, so EXISTS follows an And, an Or or an
		// opening parenthesis. The nested query is inlined through its End() text.
		return builder.QueryBuilder.Exists(query.QueryBuilder);
	}
	public static QueryBuilderComparisonModel Exists(this QueryBuilderOperatorModel builder, QueryBuilderComparisonModel query)
	{
		return builder.QueryBuilder.Exists(query.QueryBuilder);
	}
	#endregion

	#region  Filter==================================================================================
	//* Operator data type int ==========================================>IsNull==>IsNotNull
	public static QueryBuilderComparisonModel IsNull(this QueryBuilderFilterModel builder)
	{
		// Null checks write only the operator's display text, with no value.
		return builder.ComparisonFilter(ComparisonOperatorEnum.IsNull);
	}
	public static QueryBuilderComparisonModel IsNotNull(this QueryBuilderFilterModel builder)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.IsNotNull);
	}
	/// <summary>
	/// The comparison value is raw SQL text. A string constant therefore needs AsString first, for
	/// example IsEqual("'A'".AsString()) style quoting, while numbers and column names go in as
	/// they are.
	/// </summary>
	public static QueryBuilderComparisonModel IsEqual(this QueryBuilderFilterModel builder, string value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.Equal, value);
	}
	public static QueryBuilderComparisonModel IsNotEqual(this QueryBuilderFilterModel builder, string value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.NotEqual, value);
	}
	public static QueryBuilderComparisonModel IsGreaterThan(this QueryBuilderFilterModel builder, string value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.GreaterThan, value);
	}
	public static QueryBuilderComparisonModel IsGreaterThanOrEqualTo(this QueryBuilderFilterModel builder, string value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.GreaterThanOrEqualTo, value);
	}
	public static QueryBuilderComparisonModel IsLessThan(this QueryBuilderFilterModel builder, string value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.LessThan, value);
	}
	public static QueryBuilderComparisonModel IsLessThanOrEqualTo(this QueryBuilderFilterModel builder, string value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.LessThanOrEqualTo, value);
	}
	/// <summary>
	/// The pattern is built with SQL concatenation, so value must be a string expression.
	/// IsStartsWith("'ab'") appends " &lt;StartsWith display text&gt; 'ab' + '%' ", matching
	/// anything that begins with ab.
	/// </summary>
	public static QueryBuilderComparisonModel IsStartsWith(this QueryBuilderFilterModel builder, string value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.StartsWith, value);
	}
	/// <summary>
	/// Puts the wildcard in front: '%' + value matches text ending with the value.
	/// </summary>
	public static QueryBuilderComparisonModel IsEndsWith(this QueryBuilderFilterModel builder, string value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.EndsWith, value);
	}
	/// <summary>
	/// Wildcards on both sides match the value anywhere in the text.
	/// </summary>
	public static QueryBuilderComparisonModel IsContains(this QueryBuilderFilterModel builder, string value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.Contains, value);
	}
	//* IsEqual==========================================>
	public static QueryBuilderComparisonModel IsEqual(this QueryBuilderFilterModel builder, QueryBuilderCommandModel value)
	{
		// Query-valued comparisons inline the nested query's End() text through the query overload
		// of ComparisonFilter, which adds parentheses and the same wildcard handling.
		return builder.ComparisonFilter(ComparisonOperatorEnum.Equal, value);
	}
	public static QueryBuilderComparisonModel IsNotEqual(this QueryBuilderFilterModel builder, QueryBuilderCommandModel value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.NotEqual, value);
	}
	public static QueryBuilderComparisonModel IsGreaterThan(this QueryBuilderFilterModel builder, QueryBuilderCommandModel value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.GreaterThan, value);
	}
	public static QueryBuilderComparisonModel IsGreaterThanOrEqualTo(this QueryBuilderFilterModel builder, QueryBuilderCommandModel value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.GreaterThanOrEqualTo, value);
	}
	public static QueryBuilderComparisonModel IsLessThan(this QueryBuilderFilterModel builder, QueryBuilderCommandModel value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.LessThan, value);
	}
	public static QueryBuilderComparisonModel IsLessThanOrEqualTo(this QueryBuilderFilterModel builder, QueryBuilderCommandModel value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.LessThanOrEqualTo, value);
	}
	public static QueryBuilderComparisonModel IsStartsWith(this QueryBuilderFilterModel builder, QueryBuilderCommandModel value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.StartsWith, value);
	}
	public static QueryBuilderComparisonModel IsEndsWith(this QueryBuilderFilterModel builder, QueryBuilderCommandModel value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.EndsWith, value);
	}
	public static QueryBuilderComparisonModel IsContains(this QueryBuilderFilterModel builder, QueryBuilderCommandModel value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.Contains, value);
	}

	public static QueryBuilderComparisonModel IsEqual(this QueryBuilderFilterModel builder, QueryBuilderComparisonModel value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.Equal, value);
	}
	public static QueryBuilderComparisonModel IsNotEqual(this QueryBuilderFilterModel builder, QueryBuilderComparisonModel value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.NotEqual, value);
	}
	public static QueryBuilderComparisonModel IsGreaterThan(this QueryBuilderFilterModel builder, QueryBuilderComparisonModel value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.GreaterThan, value);
	}
	public static QueryBuilderComparisonModel IsGreaterThanOrEqualTo(this QueryBuilderFilterModel builder, QueryBuilderComparisonModel value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.GreaterThanOrEqualTo, value);
	}
	public static QueryBuilderComparisonModel IsLessThan(this QueryBuilderFilterModel builder, QueryBuilderComparisonModel value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.LessThan, value);
	}
	public static QueryBuilderComparisonModel IsLessThanOrEqualTo(this QueryBuilderFilterModel builder, QueryBuilderComparisonModel value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.LessThanOrEqualTo, value);
	}
	public static QueryBuilderComparisonModel IsStartsWith(this QueryBuilderFilterModel builder, QueryBuilderComparisonModel value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.StartsWith, value);
	}
	public static QueryBuilderComparisonModel IsEndsWith(this QueryBuilderFilterModel builder, QueryBuilderComparisonModel value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.EndsWith, value);
	}
	public static QueryBuilderComparisonModel IsContains(this QueryBuilderFilterModel builder, QueryBuilderComparisonModel value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.Contains, value);
	}
	//* joins on = > filter =============================>
	public static QueryBuilderComparisonModel IsNull(this QueryBuilderOnModel builder)
	{
		// The On-stage comparisons finish a join condition and return the Comparison stage, so
		// further joins, And/Or, or Where can follow.
		return builder.ComparisonFilter(ComparisonOperatorEnum.IsNull);
	}
	public static QueryBuilderComparisonModel IsNotNull(this QueryBuilderOnModel builder)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.IsNotNull);
	}
	public static QueryBuilderComparisonModel IsEqual(this QueryBuilderOnModel builder, string value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.Equal, value);
	}
	public static QueryBuilderComparisonModel IsNotEqual(this QueryBuilderOnModel builder, string value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.NotEqual, value);
	}
	public static QueryBuilderComparisonModel IsGreaterThan(this QueryBuilderOnModel builder, string value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.GreaterThan, value);
	}
	public static QueryBuilderComparisonModel IsGreaterThanOrEqualTo(this QueryBuilderOnModel builder, string value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.GreaterThanOrEqualTo, value);
	}
	public static QueryBuilderComparisonModel IsLessThan(this QueryBuilderOnModel builder, string value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.LessThan, value);
	}
	public static QueryBuilderComparisonModel IsLessThanOrEqualTo(this QueryBuilderOnModel builder, string value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.LessThanOrEqualTo, value);
	}
	public static QueryBuilderComparisonModel IsStartsWith(this QueryBuilderOnModel builder, string value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.StartsWith, value);
	}
	public static QueryBuilderComparisonModel IsEndsWith(this QueryBuilderOnModel builder, string value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.EndsWith, value);
	}
	public static QueryBuilderComparisonModel IsContains(this QueryBuilderOnModel builder, string value)
	{
		return builder.ComparisonFilter(ComparisonOperatorEnum.Contains, value);
	}
	/// <summary>
	/// Between inside a join condition; both bounds are raw SQL text.
	/// </summary>
	public static QueryBuilderComparisonModel IsBetween(this QueryBuilderOnModel builder, string value1, string value2)
	{
		return builder.ComparisonBetweenFilter(value1, value2);
	}

	//* filter end data type int ========================>
	public static QueryBuilderColumnFilterModel IsNull(this QueryBuilderColumnModel builder)
	{
		// CASE-branch comparisons extend the Builder string and return a ColumnFilter stage, which
		// accepts Then, And, Or or EndPz.
		return builder.Builder.ComparisonFilter(ComparisonOperatorEnum.IsNull);
	}
	public static QueryBuilderColumnFilterModel IsNotNull(this QueryBuilderColumnModel builder)
	{
		return builder.Builder.ComparisonFilter(ComparisonOperatorEnum.IsNotNull);
	}
	public static QueryBuilderColumnFilterModel IsEqual(this QueryBuilderColumnModel builder, string value)
	{
		return builder.Builder.ComparisonFilter(ComparisonOperatorEnum.Equal, value);
	}
	public static QueryBuilderColumnFilterModel IsNotEqual(this QueryBuilderColumnModel builder, string value)
	{
		return builder.Builder.ComparisonFilter(ComparisonOperatorEnum.NotEqual, value);
	}
	public static QueryBuilderColumnFilterModel IsGreaterThan(this QueryBuilderColumnModel builder, string value)
	{
		return builder.Builder.ComparisonFilter(ComparisonOperatorEnum.GreaterThan, value);
	}
	public static QueryBuilderColumnFilterModel IsGreaterThanOrEqualTo(this QueryBuilderColumnModel builder, string value)
	{
		return builder.Builder.ComparisonFilter(ComparisonOperatorEnum.GreaterThanOrEqualTo, value);
	}
	public static QueryBuilderColumnFilterModel IsLessThan(this QueryBuilderColumnModel builder, string value)
	{
		return builder.Builder.ComparisonFilter(ComparisonOperatorEnum.LessThan, value);
	}
	public static QueryBuilderColumnFilterModel IsLessThanOrEqualTo(this QueryBuilderColumnModel builder, string value)
	{
		return builder.Builder.ComparisonFilter(ComparisonOperatorEnum.LessThanOrEqualTo, value);
	}
	public static QueryBuilderColumnFilterModel IsStartsWith(this QueryBuilderColumnModel builder, string value)
	{
		return builder.Builder.ComparisonFilter(ComparisonOperatorEnum.StartsWith, value);
	}
	public static QueryBuilderColumnFilterModel IsEndsWith(this QueryBuilderColumnModel builder, string value)
	{
		return builder.Builder.ComparisonFilter(ComparisonOperatorEnum.EndsWith, value);
	}
	public static QueryBuilderColumnFilterModel IsContains(this QueryBuilderColumnModel builder, string value)
	{
		return builder.Builder.ComparisonFilter(ComparisonOperatorEnum.Contains, value);
	}
	/// <summary>
	/// BETWEEN in a CASE condition. As elsewhere, SQL Server includes both bounds.
	/// </summary>
	public static QueryBuilderColumnFilterModel IsBetween(this QueryBuilderColumnModel builder, string value1, string value2)
	{
		return builder.Builder.ComparisonBetweenFilter(value1, value2);
	}
	//* filter bitween ==================================>
	public static QueryBuilderComparisonModel IsBetween(this QueryBuilderFilterModel builder, string value1, string value2)
	{
		// BETWEEN includes both ends, so IsBetween("1", "10") matches 1 and 10. The query
		// overloads below parenthesize each nested query after calling End().
		return builder.ComparisonBetweenFilter(value1, value2);
	}
	public static QueryBuilderComparisonModel IsBetween(this QueryBuilderFilterModel builder, string value1, QueryBuilderComparisonModel query2)
	{
		return builder.ComparisonBetweenFilter(value1, query2);
	}
	public static QueryBuilderComparisonModel IsBetween(this QueryBuilderFilterModel builder, QueryBuilderComparisonModel query1, string value2)
	{
		return builder.ComparisonBetweenFilter(query1, value2);
	}
	public static QueryBuilderComparisonModel IsBetween(this QueryBuilderFilterModel builder, QueryBuilderComparisonModel query1, QueryBuilderComparisonModel query2)
	{
		return builder.ComparisonBetweenFilter(query1, query2);
	}
	public static QueryBuilderComparisonModel IsBetween(this QueryBuilderFilterModel builder, string value1, QueryBuilderCommandModel query2)
	{
		return builder.ComparisonBetweenFilter(value1, query2);
	}
	public static QueryBuilderComparisonModel IsBetween(this QueryBuilderFilterModel builder, QueryBuilderCommandModel query1, string value2)
	{
		return builder.ComparisonBetweenFilter(query1, value2);
	}
	public static QueryBuilderComparisonModel IsBetween(this QueryBuilderFilterModel builder, QueryBuilderCommandModel query1, QueryBuilderCommandModel query2)
	{
		return builder.ComparisonBetweenFilter(query1, query2);
	}
	//* filter in =======================================>
	public static QueryBuilderComparisonModel IsIn(this QueryBuilderFilterModel builder, params string[] values)
	{
		// Values are comma-joined raw inside IN (...), so string values need their own quotes.
		return builder.ComparisonInFilter(true, values);
	}
	public static QueryBuilderComparisonModel IsIn(this QueryBuilderFilterModel builder, QueryBuilderComparisonModel query)
	{
		return builder.ComparisonInFilter(true, query);
	}
	public static QueryBuilderComparisonModel IsIn(this QueryBuilderFilterModel builder, QueryBuilderCommandModel query)
	{
		return builder.ComparisonInFilter(true, query);
	}
	public static QueryBuilderComparisonModel IsIn(this QueryBuilderFilterModel builder, QueryBuilderOrderModel query)
	{
		return builder.ComparisonInFilter(true, query);
	}
	//* filter not in ===================================>
	public static QueryBuilderComparisonModel IsNotIn(this QueryBuilderFilterModel builder, params string[] values)
	{
		// Same as IsIn but writes NOT IN.
		return builder.ComparisonInFilter(false, values);
	}
	public static QueryBuilderComparisonModel IsNotIn(this QueryBuilderFilterModel builder, QueryBuilderComparisonModel query)
	{
		return builder.ComparisonInFilter(false, query);
	}
	public static QueryBuilderComparisonModel IsNotIn(this QueryBuilderFilterModel builder, QueryBuilderCommandModel query)
	{
		return builder.ComparisonInFilter(false, query);
	}
	#endregion


	#region  Order====================================================================================
	/// <summary>
	/// Writes ORDER BY with the given expressions comma-joined. AsAsc and AsDesc add the direction
	/// to each one.
	/// </summary>
	public static QueryBuilderOrderModel OrderBy(this QueryBuilderCommandModel builder, params string[] value)
	{
		return builder.QueryBuilder.Order(value);
	}

	public static QueryBuilderOrderModel OrderBy(this QueryBuilderComparisonModel builder, params string[] value)
	{
		return builder.QueryBuilder.Order(value);
	}
	public static QueryBuilderOrderModel OrderBy(this QueryBuilderGroupModel builder, params string[] value)
	{
		return builder.QueryBuilder.Order(value);
	}
	#endregion

	#region  Apply===================================================================================
	//*================================================>
	public static QueryBuilderCommandModel OuterApply(this QueryBuilderCommandModel builder, QueryBuilderComparisonModel query)
	{
		// CROSS APPLY keeps only outer rows for which the applied query returns rows, while OUTER
		// APPLY keeps every outer row and fills NULLs. The nested query is inlined in parentheses
		// after End().
		return builder.QueryBuilder.Apply(query.QueryBuilder, ApplyTypeEnum.OuterApply);
	}

	public static QueryBuilderCommandModel CrossApply(this QueryBuilderCommandModel builder, QueryBuilderComparisonModel query)
	{
		return builder.QueryBuilder.Apply(query.QueryBuilder, ApplyTypeEnum.CrossApply);
	}

	//*================================================>
	public static QueryBuilderCommandModel OuterApply(this QueryBuilderCommandModel builder, QueryBuilderCommandModel query)
	{
		return builder.QueryBuilder.Apply(query.QueryBuilder, ApplyTypeEnum.OuterApply);
	}
	public static QueryBuilderCommandModel CrossApply(this QueryBuilderCommandModel builder, QueryBuilderCommandModel query)
	{
		return builder.QueryBuilder.Apply(query.QueryBuilder, ApplyTypeEnum.CrossApply);
	}
	//*================================================>
	public static QueryBuilderCommandModel OuterApply(this QueryBuilderCommandModel builder, QueryBuilderGroupModel query)
	{
		return builder.QueryBuilder.Apply(query.QueryBuilder, ApplyTypeEnum.OuterApply);
	}
	public static QueryBuilderCommandModel CrossApply(this QueryBuilderCommandModel builder, QueryBuilderGroupModel query)
	{
		return builder.QueryBuilder.Apply(query.QueryBuilder, ApplyTypeEnum.CrossApply);
	}

	//*================================================>
	public static QueryBuilderCommandModel OuterApply(this QueryBuilderCommandModel builder, QueryBuilderOrderModel query)
	{
		return builder.QueryBuilder.Apply(query.QueryBuilder, ApplyTypeEnum.OuterApply);
	}
	public static QueryBuilderCommandModel CrossApply(this QueryBuilderCommandModel builder, QueryBuilderOrderModel query)
	{
		return builder.QueryBuilder.Apply(query.QueryBuilder, ApplyTypeEnum.CrossApply);
	}






	//*================================================>
	public static QueryBuilderCommandModel OuterApply(this QueryBuilderComparisonModel builder, QueryBuilderComparisonModel query)
	{
		// Apply is also offered after a comparison, for example after a join's ON condition, and
		// always continues as a Command stage.
		return builder.QueryBuilder.Apply(query.QueryBuilder, ApplyTypeEnum.OuterApply);
	}
	public static QueryBuilderCommandModel CrossApply(this QueryBuilderComparisonModel builder, QueryBuilderComparisonModel query)
	{
		return builder.QueryBuilder.Apply(query.QueryBuilder, ApplyTypeEnum.CrossApply);
	}
	//*================================================>
	public static QueryBuilderCommandModel OuterApply(this QueryBuilderComparisonModel builder, QueryBuilderCommandModel query)
	{
		return builder.QueryBuilder.Apply(query.QueryBuilder, ApplyTypeEnum.OuterApply);
	}
	public static QueryBuilderCommandModel CrossApply(this QueryBuilderComparisonModel builder, QueryBuilderCommandModel query)
	{
		return builder.QueryBuilder.Apply(query.QueryBuilder, ApplyTypeEnum.CrossApply);
	}
	//*================================================>
	public static QueryBuilderCommandModel OuterApply(this QueryBuilderComparisonModel builder, QueryBuilderGroupModel query)
	{
		return builder.QueryBuilder.Apply(query.QueryBuilder, ApplyTypeEnum.OuterApply);
	}
	public static QueryBuilderCommandModel CrossApply(this QueryBuilderComparisonModel builder, QueryBuilderGroupModel query)
	{
		return builder.QueryBuilder.Apply(query.QueryBuilder, ApplyTypeEnum.CrossApply);
	}

	//*================================================>
	public static QueryBuilderCommandModel OuterApply(this QueryBuilderComparisonModel builder, QueryBuilderOrderModel query)
	{
		return builder.QueryBuilder.Apply(query.QueryBuilder, ApplyTypeEnum.OuterApply);
	}
	public static QueryBuilderCommandModel CrossApply(this QueryBuilderComparisonModel builder, QueryBuilderOrderModel query)
	{
		return builder.QueryBuilder.Apply(query.QueryBuilder, ApplyTypeEnum.CrossApply);
	}





	/// <summary>
	/// Shared by every apply overload. The keyword is ApplyTypeEnum's display text, and there is no
	/// leading space, so the previous fragment is expected to end with one.
	/// </summary>
	static QueryBuilderCommandModel Apply(this QueryBuilderModel builder, QueryBuilderModel query, ApplyTypeEnum applyType)
	{
		builder.SqlCommand.Append(applyType.GetDisplayName() + " (" + query.End() + ") ");
		return new QueryBuilderCommandModel { QueryBuilder = builder };
	}
	#endregion
	//* =================================================>
	static QueryBuilderOrderModel Order(this QueryBuilderModel builder, string[] value)
	{
		// value.Join(",") builds the list, so an empty array leaves ORDER BY with nothing after
		// it.
		builder.SqlCommand.Append(" ORDER BY " + value.Join(","));
		return new QueryBuilderOrderModel { QueryBuilder = builder };
	}
	static QueryBuilderGroupModel GroupingBy(this QueryBuilderModel builder, string[] value)
	{
		// Same construction as Order, using GROUP BY, and it returns the Group stage where Having,
		// OrderBy and Union are available.
		builder.SqlCommand.Append(" GROUP BY " + value.Join(","));
		return new QueryBuilderGroupModel { QueryBuilder = builder };
	}
	//* =================================================>
	static QueryBuilderColumnFilterModel WhenFilter(this string builder, ComparisonOperatorEnum comparisonOperator, string value = null)
	{
		// Opens a CASE from a raw left operand. "Age" with GreaterThan and "17" gives " CASE WHEN
		// Age <GreaterThan display text> 17 ". When value is null, as for IsNull and IsNotNull,
		// the operator stands alone.
		builder = " CASE WHEN " + builder + " " + comparisonOperator.GetDisplayName() + (value != null ? " " + value : "") + " ";
		return new QueryBuilderColumnFilterModel { Builder = builder };
	}
	static QueryBuilderColumnFilterModel WhenFilter(this string builder, ComparisonOperatorEnum comparisonOperator, QueryBuilderModel value)
	{
		// The query variant always adds a parenthesized subquery after the operator.
		builder = " CASE WHEN " + builder + " " + comparisonOperator.GetDisplayName() + " (" + value.End() + ") ";
		return new QueryBuilderColumnFilterModel { Builder = builder };
	}

	static QueryBuilderColumnFilterModel WhenFilter(this string builder, bool isIn, string[] value)
	{
		// isIn picks IN or NOT IN, and the values are comma-joined raw.
		builder = " CASE WHEN " + builder + " " + (isIn ? "IN" : "NOT IN") + " (" + value.Join(",") + ") ";
		return new QueryBuilderColumnFilterModel { Builder = builder };
	}
	static QueryBuilderColumnFilterModel WhenFilter(this string builder, bool isIn, QueryBuilderModel value)
	{
		builder = " CASE WHEN " + builder + " " + (isIn ? "IN" : "NOT IN") + " (" + value.End() + ") ";
		return new QueryBuilderColumnFilterModel { Builder = builder };
	}
	/// <summary>
	/// The one writer behind Where and Having. isWhere adds WHERE and isHaving adds HAVING, and the
	/// value is always followed by a space so the next comparison does not fuse with it.
	/// </summary>
	static QueryBuilderFilterModel Filter(this QueryBuilderOperatorModel builder, string value, bool isWhere, bool isHaving = false)
	{
		builder.QueryBuilder.SqlCommand.Append((isWhere ? " WHERE " : "") + (isHaving ? " HAVING " : "") + value + " ");
		return new QueryBuilderFilterModel { QueryBuilder = builder.QueryBuilder };
	}
	//* =================================================>
	static QueryBuilderColumnModel Filter(this string builder, string value)
	{
		// Extends a CASE Builder string with a left operand and moves to the Column stage.
		builder += value + " ";
		return new QueryBuilderColumnModel { Builder = builder };
	}
	//* =================================================>
	static QueryBuilderColumnFilterModel ComparisonFilter(this string builder, ComparisonOperatorEnum comparisonOperator, string value = null)
	{
		// A null value becomes an empty string, so null checks produce no trailing operand.
		// Otherwise the value gets a leading space and, for the three pattern operators, the SQL
		// wildcard concatenation.
		value = (value != null ? " " + value : "");
		switch (comparisonOperator)
		{
			// For example, value " 'ab'" becomes " 'ab' + '%'", a pattern matching text that
			// begins with ab.
			case ComparisonOperatorEnum.StartsWith: { value = value + " + '%'"; break; }
			case ComparisonOperatorEnum.EndsWith: { value = "'%' + " + value; break; }
			case ComparisonOperatorEnum.Contains: { value = "'%' + " + value + " + '%'"; break; }
		}
		// The final text is the builder, the operator's display text and the prepared value,
		// followed by a trailing space for the next fragment.
		builder = builder + " " + comparisonOperator.GetDisplayName() + value + " ";
		return new QueryBuilderColumnFilterModel { Builder = builder };
	}
	static QueryBuilderComparisonModel ComparisonFilter(this QueryBuilderFilterModel builder, ComparisonOperatorEnum comparisonOperator, string value = null)
	{
		// Same wildcard rules as the string version above, but the result is written into the
		// shared SqlCommand and a Comparison stage is returned.
		value = (value != null ? " " + value : "");
		if (comparisonOperator == ComparisonOperatorEnum.StartsWith)
		{
			value = value + " + '%'";
		}
		else if (comparisonOperator == ComparisonOperatorEnum.EndsWith)
		{
			value = "'%' + " + value;
		}
		else if (comparisonOperator == ComparisonOperatorEnum.Contains)
		{
			value = "'%' + " + value + " + '%'";
		}
		// The operator's display text follows the left operand already written by Filter or Where,
		// separated by the leading space.
		builder.QueryBuilder.SqlCommand.Append(" " + comparisonOperator.GetDisplayName() + value + " ");
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}
	static QueryBuilderComparisonModel ComparisonFilter(this QueryBuilderFilterModel builder, ComparisonOperatorEnum comparisonOperator, QueryBuilderCommandModel query)
	{
		// The nested query is closed with End() and its text parenthesized before the wildcard
		// handling, which matches the string overload.
		var value = query.End(); value = (value != null ? " (" + value + ")" : "");
		if (comparisonOperator == ComparisonOperatorEnum.StartsWith)
		{
			value = value + " + '%'";
		}
		else if (comparisonOperator == ComparisonOperatorEnum.EndsWith)
		{
			value = "'%' + " + value;
		}
		else if (comparisonOperator == ComparisonOperatorEnum.Contains)
		{
			value = "'%' + " + value + " + '%'";
		}
		builder.QueryBuilder.SqlCommand.Append(" " + comparisonOperator.GetDisplayName() + " (" + value + ") ");
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}
	static QueryBuilderComparisonModel ComparisonFilter(this QueryBuilderFilterModel builder, ComparisonOperatorEnum comparisonOperator, QueryBuilderComparisonModel query)
	{
		// Same as the command-query overload, for a Comparison-stage query.
		var value = query.End(); value = (value != null ? " (" + value + ")" : "");
		if (comparisonOperator == ComparisonOperatorEnum.StartsWith)
		{
			value = value + " + '%'";
		}
		else if (comparisonOperator == ComparisonOperatorEnum.EndsWith)
		{
			value = "'%' + " + value;
		}
		else if (comparisonOperator == ComparisonOperatorEnum.Contains)
		{
			value = "'%' + " + value + " + '%'";
		}
		builder.QueryBuilder.SqlCommand.Append(" " + comparisonOperator.GetDisplayName() + " (" + value + ") ");
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}
	static QueryBuilderComparisonModel ComparisonFilter(this QueryBuilderOnModel builder, ComparisonOperatorEnum comparisonOperator, string value = null)
	{
		// Unlike the Filter-stage version, an empty value counts like null here through
		// IsNotEmpty, so nothing but the operator is written.
		value = (value.IsNotEmpty() ? " " + value : "");
		if (comparisonOperator == ComparisonOperatorEnum.StartsWith)
		{
			value = value + " + '%'";
		}
		else if (comparisonOperator == ComparisonOperatorEnum.EndsWith)
		{
			value = "'%' + " + value;
		}
		else if (comparisonOperator == ComparisonOperatorEnum.Contains)
		{
			value = "'%' + " + value + " + '%'";
		}
		builder.QueryBuilder.SqlCommand.Append(" " + comparisonOperator.GetDisplayName() + value + " ");
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}

	//* =================================================>
	static QueryBuilderComparisonModel ComparisonBetweenFilter(this QueryBuilderOnModel builder, string value, string value2)
	{
		// The Between overloads place both bounds around AND. A bound given as a query is closed
		// with End() and parenthesized.
		builder.QueryBuilder.SqlCommand.Append(" Between " + value + " AND " + value2 + " ");
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}
	static QueryBuilderComparisonModel ComparisonBetweenFilter(this QueryBuilderFilterModel builder, string value, string value2)
	{
		builder.QueryBuilder.SqlCommand.Append(" Between " + value + " AND " + value2 + " ");
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}
	static QueryBuilderComparisonModel ComparisonBetweenFilter(this QueryBuilderFilterModel builder, string value1, QueryBuilderCommandModel query2)
	{
		builder.QueryBuilder.SqlCommand.Append(" Between " + value1 + " AND (" + query2.End() + ") ");
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}
	static QueryBuilderComparisonModel ComparisonBetweenFilter(this QueryBuilderFilterModel builder, QueryBuilderCommandModel query1, string value2)
	{
		builder.QueryBuilder.SqlCommand.Append(" Between (" + query1.End() + ") AND " + value2 + " ");
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}
	static QueryBuilderComparisonModel ComparisonBetweenFilter(this QueryBuilderFilterModel builder, QueryBuilderCommandModel query1, QueryBuilderCommandModel query2)
	{
		builder.QueryBuilder.SqlCommand.Append(" Between  (" + query1.End() + ") AND (" + query2.End() + ") ");
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}
	static QueryBuilderComparisonModel ComparisonBetweenFilter(this QueryBuilderFilterModel builder, string value1, QueryBuilderComparisonModel query2)
	{
		builder.QueryBuilder.SqlCommand.Append(" Between " + value1 + " AND (" + query2.End() + ") ");
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}
	static QueryBuilderComparisonModel ComparisonBetweenFilter(this QueryBuilderFilterModel builder, QueryBuilderComparisonModel query1, string value2)
	{
		builder.QueryBuilder.SqlCommand.Append(" Between (" + query1.End() + ") AND " + value2 + " ");
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}
	static QueryBuilderComparisonModel ComparisonBetweenFilter(this QueryBuilderFilterModel builder, QueryBuilderComparisonModel query1, QueryBuilderComparisonModel query2)
	{
		builder.QueryBuilder.SqlCommand.Append(" Between (" + query1.End() + ") AND (" + query2.End() + ") ");
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}
	/// <summary>
	/// CASE-condition Between, appended to the Builder string and returning a ColumnFilter stage.
	/// </summary>
	static QueryBuilderColumnFilterModel ComparisonBetweenFilter(this string builder, string value, string value2)
	{
		builder += " Between " + value + " AND " + value2 + " ";
		return new QueryBuilderColumnFilterModel { Builder = builder };
	}
	//* IN type =========================================>
	static QueryBuilderComparisonModel ComparisonInFilter(this QueryBuilderFilterModel builder, bool isIn, params string[] values)
	{
		// isIn false prefixes NOT. The values are comma-joined unquoted within the parentheses.
		builder.QueryBuilder.SqlCommand.Append((isIn ? "" : " NOT ") + " IN (" + values.Join(",") + ") ");
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}
	static QueryBuilderComparisonModel ComparisonInFilter(this QueryBuilderFilterModel builder, bool isIn, QueryBuilderCommandModel query)
	{
		// A query in IN is inlined through End() and must return a single column.
		builder.QueryBuilder.SqlCommand.Append((isIn ? "" : " NOT ") + " IN (" + query.End() + ") ");
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}
	static QueryBuilderComparisonModel ComparisonInFilter(this QueryBuilderFilterModel builder, bool isIn, QueryBuilderComparisonModel query)
	{
		builder.QueryBuilder.SqlCommand.Append((isIn ? "" : " NOT ") + " IN (" + query.End() + ") ");
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}
	static QueryBuilderComparisonModel ComparisonInFilter(this QueryBuilderFilterModel builder, bool isIn, QueryBuilderOrderModel query)
	{
		builder.QueryBuilder.SqlCommand.Append((isIn ? "" : " NOT ") + " IN (" + query.End() + ") ");
		return new QueryBuilderComparisonModel { QueryBuilder = builder.QueryBuilder };
	}
	//* Join ============================================>
	static QueryBuilderJoinModel Join(this QueryBuilderCommandModel builder, string tableName, JoinTypeEnum joinType)
	{
		// The string-table Join overloads on both stages reach JoinBuilder with the raw table
		// text.
		return builder.QueryBuilder.JoinBuilder(tableName, joinType);
	}
	static QueryBuilderJoinModel Join(this QueryBuilderComparisonModel builder, string tableName, JoinTypeEnum joinType)
	{
		return builder.QueryBuilder.JoinBuilder(tableName, joinType);
	}
	static QueryBuilderJoinModel JoinBuilder(this QueryBuilderModel queryBuilder, string tableName, JoinTypeEnum joinType)
	{
		// The join keyword is appended with no leading space. The From, On, alias and comparison
		// steps shown here all end their text with a space, which keeps the keyword separate.
		queryBuilder.SqlCommand.Append(joinType.GetDisplayName() + " " + tableName + " ");
		return new QueryBuilderJoinModel { QueryBuilder = queryBuilder };
	}

	static QueryBuilderJoinModel Join(this QueryBuilderCommandModel builder, QueryBuilderModel query, JoinTypeEnum joinType)
	{
		return builder.QueryBuilder.JoinBuilder(query, joinType);
	}
	static QueryBuilderJoinModel Join(this QueryBuilderComparisonModel builder, QueryBuilderModel query, JoinTypeEnum joinType)
	{
		return builder.QueryBuilder.JoinBuilder(query, joinType);
	}
	static QueryBuilderJoinModel JoinBuilder(this QueryBuilderModel queryBuilder, QueryBuilderModel query, JoinTypeEnum joinType)
	{
		// The joined query's End() text becomes a parenthesized derived table. An AsAlias on the
		// returned Join stage gives it the name that On conditions refer to.
		var tableName = query.End();
		queryBuilder.SqlCommand.Append(joinType.GetDisplayName() + " (" + tableName + ") ");
		return new QueryBuilderJoinModel { QueryBuilder = queryBuilder };
	}

	static QueryBuilderCrossModel CsJoin(this QueryBuilderCommandModel builder, string tableName)
	{
		// CROSS JOIN uses JoinTypeEnum's CrossJoin display text and returns the Cross stage, which
		// continues through AsAlias since no ON is written.
		builder.QueryBuilder.SqlCommand.Append(JoinTypeEnum.CrossJoin.GetDisplayName() + " " + tableName + " ");
		return new QueryBuilderCrossModel { QueryBuilder = builder.QueryBuilder };
	}
	static QueryBuilderCrossModel CsJoin(this QueryBuilderComparisonModel builder, string tableName)
	{
		builder.QueryBuilder.SqlCommand.Append(JoinTypeEnum.CrossJoin.GetDisplayName() + " " + tableName + " ");
		return new QueryBuilderCrossModel { QueryBuilder = builder.QueryBuilder };
	}
	static QueryBuilderCrossModel CsJoin(this QueryBuilderCommandModel builder, QueryBuilderModel query)
	{
		// The subquery form parenthesizes the nested End() text, like JoinBuilder does for the
		// other join kinds.
		builder.QueryBuilder.SqlCommand.Append(JoinTypeEnum.CrossJoin.GetDisplayName() + " (" + query.End() + ") ");
		return new QueryBuilderCrossModel { QueryBuilder = builder.QueryBuilder };
	}
	static QueryBuilderCrossModel CsJoin(this QueryBuilderComparisonModel builder, QueryBuilderModel query)
	{
		builder.QueryBuilder.SqlCommand.Append(JoinTypeEnum.CrossJoin.GetDisplayName() + " (" + query.End() + ") ");
		return new QueryBuilderCrossModel { QueryBuilder = builder.QueryBuilder };
	}
	//* Exists ==========================================>
	static QueryBuilderComparisonModel Exists(this QueryBuilderModel queryBuilder, QueryBuilderModel query)
	{
		// EXISTS is written without a leading space, relying on the preceding And, Or or opening
		// parenthesis to end with one. The nested query's End() text goes inside the parentheses.
		queryBuilder.SqlCommand.Append("EXISTS (" + query.End() + ") ");
		return new QueryBuilderComparisonModel { QueryBuilder = queryBuilder };
	}
}
