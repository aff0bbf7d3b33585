/*
 * Stores and reads file attachments in Gn_Attachs through Dapper calls on the shared connection
 * context. Rows are grouped by a name from GetSystemName plus a SanadKey, so writes and reads must
 * use the same module and isNote flag to meet. Single rows are addressed by Id, which the DTO
 * exposes as Code.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.Attachment;
using RENNOTIA.Valtelix.Domain.Entities.General;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class AttachmentRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext), IAttachmentRepository
{
    public async Task InsertAsync(Attachment entity, bool isNote = false)
    {
        // The group name is written into the SQL as a literal, while Key, Date, Caption, FileName
        // and Data bind from the entity's properties.
        var systemName = GetSystemName(entity.SystemName, isNote);
        var sql = $@"INSERT INTO Gn_Attachs
           (GroupName
           ,SanadKey
           ,DateAttach
           ,Caption
           ,FileName
           ,AttachData)
     VALUES 
           (N'{systemName}'
           ,@Key            
           ,@Date
           ,@Caption
           ,@FileName
           ,@Data)";

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task UpdateAsync(Attachment entity, bool isNote = false)
    {
        var systemName = GetSystemName(entity.SystemName, isNote);
        // Only SanadKey and GroupName change, and the caption, file name and data stay as stored.
        var sql = $@"UPDATE Gn_Attachs 
   SET SanadKey = @Key
      ,GroupName = N'{systemName}'
 WHERE Id = @Code ";

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    public async Task DeleteAsync(long code)
    {
        var sql = $@"DELETE Gn_Attachs WHERE Id = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    public async Task DeleteByKeyAsync(SystemModule subSystem, IEnumerable<string> keys, bool isNote = false)
    {
        var systemName = GetSystemName(subSystem, isNote);
        var sql = $@"DELETE Gn_Attachs 
 WHERE GroupName = N'{systemName}' 
   AND SanadKey IN @Keys";

        // Dapper expands the Keys sequence into an IN list, so keys A and B become a two-item
        // list.
        await _connectionContext.ExecuteAsync(sql, new { Keys = keys });
    }

    public async Task<IEnumerable<AttachmentDto>> GetByKeyAsync(SystemModule subSystem, string key, bool isNote = false)
    {
        var systemName = GetSystemName(subSystem, isNote);
        // Size is in kilobytes truncated by integer division, so a 1,500-byte file reports 1 and
        // anything under 1,024 bytes reports 0.
        var sql = $@"SELECT Code=Id
      ,FileName
      ,Size = ROUND(DATALENGTH(AttachData)/1024,0) 
  FROM Gn_Attachs
 WHERE GroupName = N'{systemName}'
   AND SanadKey = @Key";

        return await _connectionContext.QueryAsync<AttachmentDto>(sql, new { Key = key });
    }

    public async Task<byte[]> GetDataAsync(long code)
    {
        var sql = $@"SELECT AttachData FROM Gn_Attachs WHERE Id = {code}";

        return await _connectionContext.QueryFirstOrDefaultAsync<byte[]>(sql);
    }

    private string GetSystemName(SystemModule subSystem, bool isNote = false)
    {
        // The note flag overrides the module, so notes from every module share one group.
        if (isNote)
        {
            return "HesabNote";
        }

        // Modules other than the three listed map to an empty group name.
        return subSystem switch
        {
            SystemModule.Hesab => "Hesab",
            SystemModule.Hogug => "Hogug",
            SystemModule.Sale => "Sale",
            _ => ""
        };
    }
}
