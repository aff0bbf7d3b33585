/*
 * Stores and reads phone book entries in the PhoneBook table through Dapper calls on the
 * connection context inherited from GenericRepository. Writes bind the entity's properties as
 * parameters, with its Summary going into the Tozihat column. Reads all build on one shared SELECT
 * that aliases Tozihat back to Summary, so the column maps onto PhoneBookDto.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;
using RENNOTIA.Valtelix.Application.Responses;
namespace RENNOTIA.Valtelix.Infrastructure.Persistence.WareHouse;

internal sealed class PhoneBookRepository : GenericRepository, IPhoneBookRepository
{
    public PhoneBookRepository(IConnectionContext connectionContext) : base(connectionContext)
    {
    }

    public async Task InsertAsync(Domain.Entities.Store.PhoneBook entity)
    {
        var sql = @"INSERT INTO PhoneBook (
    Name,
    Phone,
    Mobile,
    Tozihat
)
VALUES (
    @Name,
    @Phone,
    @Mobile,
    @Summary
);";

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task UpdateAsync(Domain.Entities.Store.PhoneBook entity)
    {
        var sql = @"UPDATE PhoneBook 
   SET Name = @Name
      ,Phone = @Phone
      ,Mobile = @Mobile
      ,Tozihat = @Summary
 WHERE Code = @Code ";

        await _connectionContext.ExecuteAsync(sql, entity);

    }

    public async Task DeleteAsync(long code)
    {
        var sql = @$"DELETE PhoneBook WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }


    public async Task<Application.DTOs.WareHouse.PhoneBook.PhoneBookDto?> GetAsync(long code)
    {
        var sql = @$"{GetSql()}
AND T1.Code = {code}";

        return await _connectionContext.QueryFirstOrDefaultAsync<Application.DTOs.WareHouse.PhoneBook.PhoneBookDto?>(sql);
    }


    public async Task<ResultSet<Application.DTOs.WareHouse.PhoneBook.PhoneBookDto>> GetAllAsync(
        string? filter = null, string? sort = null, int pageNo = 0)
    {
        // With no sort from the caller, rows are ordered by Code. Filter and paging are handed to
        // the base GetAllAsync.
        sort ??= "Code";
        var sql = GetSql();

        return await GetAllAsync<Application.DTOs.WareHouse.PhoneBook.PhoneBookDto>(sql, filter, pageNo, sort);
    }

    /// <summary>
    /// When code is given, that row is left out of the count, so an entry being edited does not
    /// clash with its own name. Returns true when any other row has the name.
    /// </summary>
    public async Task<bool> IsNameExistsAsync(string name, long? code = null)
    {
        var sql = @$"
                SELECT COUNT(*) 
                  FROM PhoneBook
                 WHERE Name = @Name
                 {(code != null ? $"AND Code <> {code}" : "")}
            ";

        return await _connectionContext.ExecuteScalarAsync<long>(
            sql, new { Name = name }) > 0;
    }

    /// <summary>
    /// WHERE 1=1 lets callers append conditions that begin with AND, as GetAsync does with its Code
    /// filter.
    /// </summary>
    private static string GetSql() => @"SELECT T1.Code
      ,T1.Name
      ,T1.Phone
      ,T1.Mobile
      ,Summary = T1.Tozihat
  FROM PhoneBook T1
  WHERE 1=1";

}
