/*
 * Stores capitalist types, each a code and a name, in KHZ_Noee_Tankhahdar through Dapper on the
 * base class's connection context. Single reads, lists and combo items all share the static GetSql
 * query, and no query here is narrowed by the logged-in user.
 */
using System.Threading.Tasks;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Treasury;

/// <summary>
/// مخزن نوع تنخواه دار
/// </summary>
internal sealed class CapitalistTypeRepository : GenericRepository, ICapitalistTypeRepository
{
    /// <summary>
    /// سازنده مخزن نوع تنخواه دار
    /// </summary>
    /// <param name="connectionContext"> ماهیت ارتباط با پایگاه داده </param>
    public CapitalistTypeRepository(IConnectionContext connectionContext) : base(connectionContext)
    {
    }

    public async Task InsertAsync(CapitalistType entity)
    {
        // A zero or negative Code is replaced by the table's highest code plus one (1 when empty),
        // and Output writes that value back into entity.Code after execution.
        string getMaxCode = entity.Code <= 0L
            ? " SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM KHZ_Noee_Tankhahdar ) "
            : "";

        string sql = getMaxCode +
                     "\r\nINSERT INTO KHZ_Noee_Tankhahdar(" +
                     "\r\n   Code," +
                     "\r\n   Name) " +
                     "\r\nVALUES (" +
                     "\r\n   @Code," +
                     "\r\n   @Name)";

        var parameter = new DynamicParameters(entity).Output(entity, x => x.Code);
        await this._connectionContext.ExecuteAsync(sql, parameter);
    }

    public async Task UpdateAsync(CapitalistType entity)
    {
        string sql = "UPDATE KHZ_Noee_Tankhahdar SET" +
                     "\r\n   Name = @Name" +
                     "\r\nWHERE Code = @Code";

        await this._connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task DeleteAsync(long code)
    {
        string sql = $"DELETE KHZ_Noee_Tankhahdar WHERE Code = {code}";
        await this._connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Returns null when no type has the given code.
    /// </summary>
    public async Task<CodeNameModel?> GetAsync(long code)
    {
        string sql = GetSql(code);
        return await this._connectionContext.QueryFirstOrDefaultAsync<CodeNameModel>(sql);
    }

    public async Task<ResultSet<CodeNameModel>> GetAllAsync(string? filter = null, string? sort = null,
        int pageNo = 0)
    {
        // Sorting defaults to Code, and the default page number here is 0.
        sort ??= "Code";
        string sql = GetSql();

        return await this.GetAllAsync<CodeNameModel>(sql, filter, pageNo, sort);
    }

    public async Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null)
    {
        // Combo items are ordered through the name column, searched by code and name, and
        // requested as page 1.
        string sortCombo = GetSortCombo(selectedCode, "Name");
        string filterCombo = GetFilterCombo(search, "Code", "Name");

        string sql = GetSql();

        return await this.GetAllAsync<CodeNameModel>(sql, filterCombo, 1, sortCombo);
    }

    #region Private

    /// <summary>
    /// Adds a Code condition only when a code is given, with WHERE 1=1 letting it begin with AND.
    /// </summary>
    private static string GetSql(long? code = null)
    {
        string sql = "SELECT " +
                     "\r\n   Code," +
                     "\r\n   Name" +
                     "\r\nFROM KHZ_Noee_Tankhahdar " +
                     "\r\nWHERE 1=1" +
                     $"\r\n{(code != null ? $"AND Code={code}" : "")}";

        return sql;
    }

    #endregion
}
