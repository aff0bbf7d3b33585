/*
 * Adds one entry to Gn_Recycle_Bin and writes the generated code and timestamp back onto the
 * entity.
 */
using System.Threading.Tasks;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General
{
    internal sealed class RecycleRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext), IRecycleRepository
    {
        public async Task InsertAsync(Recycle entity)
        {
            string sql = "SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM Gn_Recycle_Bin)\r\nSET @Date = GETDATE()\r\nINSERT INTO Gn_Recycle_Bin \r\n           (Code\r\n           ,GroupName\r\n           ,RecycleDateM\r\n           ,KeyValues\r\n           ,UserName\r\n           ,DocumentDate\r\n           ,Codeshobeh\r\n           ,ImageL1)\r\n    VALUES (@Code\r\n           ,@SystemName\r\n           ,@Date\r\n           ,@Key\r\n           ,@Username\r\n           ,@DocumentDate\r\n           ,@BranchCode\r\n           ,@Image)";
            // The batch sets @Code to the largest existing Code plus one (1 for an empty table)
            // and sets @Date from GETDATE(). Both are declared as outputs, so Dapper copies them
            // into entity.Code and entity.Date after execution.
            await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, (Recycle x) => x.Code).Output(entity, (Recycle x) => x.Date), null);
        }
    }
}
