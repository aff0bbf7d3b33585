/*
 * Builds and runs a single parameterized SQL UPDATE for one entity, writing only the properties
 * the caller selects. Table and column names come from TableAttribute and ColumnAttribute when
 * present, otherwise from the type and property names. The key and field selectors are lambdas
 * that GetPropertyInfo reduces to PropertyInfo.
 */
using RENNOTIA.Valtelix.Application.Contracts.Dapper;
using Dapper;
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection;
using System.Linq.Expressions;
using Microsoft.Data.SqlClient;

namespace RENNOTIA.Valtelix.Infrastructure.Dapper;

public class DapperEntityUpdater<TEntity, TKey> : IDapperEntityUpdater<TEntity, TKey> where TEntity : class where TKey : struct
{
    private readonly string _connectionString;
    public DapperEntityUpdater(string connectionString)
    {
        _connectionString = connectionString;
    }
    public async Task UpdateEntityAsync(
        TEntity entity,
        Expression<Func<TEntity, TKey>> keySelector,
        params Expression<Func<TEntity, object>>[] fieldsToUpdate)
    {
        var table = GetTableName();
        var set = new Dictionary<string, object?>();
        var keyProp = GetPropertyInfo(keySelector);
        var keyColumn = GetColumnName(keyProp);
        var id = keyProp.GetValue(entity)!;

        foreach (var f in fieldsToUpdate)
        {
            var p = GetPropertyInfo(f);
            var col = GetColumnName(p);
            var val = p.GetValue(entity);
            // The dictionary is keyed by column name, so a field listed twice is written only
            // once.
            set[col] = val;
        }

        // An empty fieldsToUpdate would leave the UPDATE with no SET list, so it is rejected
        // before any connection is opened.
        if (!set.Any()) throw new ArgumentException("فیلدی برای به روز رسانی در نظر گرفته نشده است");

        var cols = string.Join(", ", set.Keys.Select(k => $"{k} = @{k}"));
        var sql = $"UPDATE {table} SET {cols} WHERE {keyColumn} = @Id";

        var parameters = new DynamicParameters();
        foreach (var kv in set) parameters.Add("@" + kv.Key, kv.Value);
        parameters.Add("@Id", id);

        using var connection = RENNOTIA.Valtelix.Infrastructure.Persistence.DbConnectionFactory.Create(_connectionString);

        await connection.ExecuteAsync(sql, parameters);
    }

    private static string GetTableName()
    {
        var tableAttr = typeof(TEntity).GetCustomAttribute<TableAttribute>();
        return tableAttr?.Name ?? typeof(TEntity).Name;
    }

    private static string GetColumnName(PropertyInfo prop)
    {
        var colAttr = prop.GetCustomAttribute<ColumnAttribute>();
        if (!string.IsNullOrWhiteSpace(colAttr?.Name)) return colAttr.Name;
        return prop.Name;
    }

    private static PropertyInfo GetPropertyInfo<TProp>(Expression<Func<TEntity, TProp>> expr)
    {
        if (expr.Body is MemberExpression me)
            return (PropertyInfo)me.Member;
        // A value-type property selected as object arrives wrapped in a Convert node, so the
        // member is found in that node's operand.
        if (expr.Body is UnaryExpression ue && ue.Operand is MemberExpression me2)
            return (PropertyInfo)me2.Member;
        throw new ArgumentException("عبارت ورودی دارای فیلد معتبر نیست.");
    }
}
