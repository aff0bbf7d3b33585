/*
 * Stores and reads the short-link records of the digital menu in one fixed table, with Dapper
 * running SQL over the shared connection context. Insert writes all eight link columns and copies
 * the new identity back onto the entity. Update rewrites those same columns by Id. Get either
 * looks up one row by Id or applies any mix of optional column filters.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Restaurant;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.DigitalMenu;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.DigitalMenuAggregate;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Restaurant;

public sealed class DigitalMenuLinkRepository : GenericRepository, IDigitalMenuLinkRepository
{
    /// <summary>
    /// A three-part name (database.schema.table), so every query here goes to that database
    /// whichever database the connection is on.
    /// </summary>
    private string TableName { get; set; } =
        "ValtelixPlusExtDbApp.dbo.DigitalMenuShortLink";

    public DigitalMenuLinkRepository(IConnectionContext connectionContext)
        : base(connectionContext) { }

    public async Task InsertAsync(DigitalMenuLink entity)
    {
        // The SET after the VALUES list writes the new identity into the @Id output parameter.
        // Dapper's Output(entity, x => x.Id) then copies it into entity.Id once the command has
        // run, so the caller sees the generated key.
        string sql = @$"INSERT INTO {TableName}
      ([ShortUrl]
      ,[LockSerial]
      ,[Mode]
      ,[MenuCode]
      ,[HallCode]
      ,[TableCode]
      ,[DatabaseIndex]
      ,[DatabaseName]
      )
VALUES
      (@ShortUrl
      ,@LockSerial
      ,@Mode
      ,@MenuCode
      ,@HallCode
      ,@TableCode
      ,@DatabaseIndex
      ,@DatabaseName)
      SET @Id = SCOPE_IDENTITY()";

        await _connectionContext.ExecuteAsync(
            sql,
            new DynamicParameters(entity)
                .Output(entity, x => x.Id)
        );
    }

    public async Task UpdateAsync(DigitalMenuLink entity)
    {
        // Overwrites all eight columns of the row matching entity.Id. Id itself is never changed.
        // If no row has that Id, nothing is updated and no error is raised.
        string sql = @$"UPDATE {TableName}
SET
      [ShortUrl]=@ShortUrl
      ,[LockSerial]=@LockSerial
      ,[Mode]=@Mode
      ,[MenuCode]=@MenuCode
      ,[HallCode]=@HallCode
      ,[TableCode]=@TableCode
      ,[DatabaseIndex]=@DatabaseIndex
      ,[DatabaseName]=@DatabaseName
WHERE Id=@Id";

        await _connectionContext.ExecuteAsync(
            sql,
            new DynamicParameters(entity));
    }

    public async Task DeleteAsync(int id)
    {
        string sql =
            @$"DELETE FROM {TableName}
WHERE Id=@Id";

        await _connectionContext.ExecuteAsync(
            sql,
            new { Id = id });
    }

    public async Task<List<DigitalMenuLinkDto>> Get(
        int? id,
        string? shortUrl = null,
        string? lockSerial = null,
        short? mode = null,
        short? menuCode = null,
        short? hallCode = null,
        short? tableCode = null)
    {
        string sql = "";
        // A non-zero Id wins: the other filter arguments are ignored and at most the rows with
        // that Id come back. Both null and 0 fall through to the filtered query.
        if(id.HasValue && id != 0)
        {
            sql = @$"SELECT * FROM {TableName} WHERE
Id=@Id";
            var result  = await _connectionContext.QueryAsync<DigitalMenuLinkDto>(
                sql,
                new { Id = id.Value });
            return [.. result];
        }

        // Each condition has the form "@X IS NULL OR column = @X", so a null argument matches
        // every row. For example, only mode = 2 returns every link with Mode 2, and all nulls
        // return the whole table.
        sql = @$"SELECT * FROM {TableName}
WHERE 
    (@ShortUrl IS NULL OR ShortUrl = @ShortUrl)
AND (@LockSerial IS NULL OR LockSerial = @LockSerial)
AND (@Mode IS NULL OR Mode = @Mode)
AND (@MenuCode IS NULL OR MenuCode = @MenuCode)
AND (@HallCode IS NULL OR HallCode = @HallCode)
AND (@TableCode IS NULL OR TableCode = @TableCode)";

        var parameters = new
        {
            ShortUrl = shortUrl,
            LockSerial = lockSerial,
            Mode = mode,
            MenuCode = menuCode,
            HallCode = hallCode,
            TableCode = tableCode
        };

        var resultFull = await _connectionContext.QueryAsync<DigitalMenuLinkDto>(sql, parameters);
        return [.. resultFull];
    }
}
