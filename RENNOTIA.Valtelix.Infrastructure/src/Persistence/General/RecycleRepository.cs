/*
 * Writes one row to Gn_Recycle_Bin and returns the new Code and timestamp to the entity. The SQL
 * sets @Code to MAX(Code)+1, which gives 1 for an empty table, and sets @Date to the server's
 * GETDATE(). The entity's SystemName, Key, BranchCode and Image fill GroupName, KeyValues,
 * Codeshobeh and ImageL1.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using Dapper;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class RecycleRepository(IConnectionContext connectionContext) 
    : GenericRepository(connectionContext), IRecycleRepository
{
    public async Task InsertAsync(Recycle entity)
    {
        string sql = """
             SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Gn_Recycle_Bin)
             SET @Date = GETDATE()
             INSERT INTO Gn_Recycle_Bin 
                        (Code
                        ,GroupName
                        ,RecycleDateM
                        ,KeyValues
                        ,UserName
                        ,DocumentDate
                        ,Codeshobeh
                        ,ImageL1)
                 VALUES (@Code
                        ,@SystemName
                        ,@Date
                        ,@Key
                        ,@Username
                        ,@DocumentDate
                        ,@BranchCode
                        ,@Image)
            """;

        // Output marks @Code and @Date as output parameters. Dapper copies their values back into
        // entity.Code and entity.Date once the command has run.
        await _connectionContext.ExecuteAsync(sql,
            new DynamicParameters(entity).Output(entity, x => x.Code)
                                         .Output(entity, x=>x.Date));
    }
}
