/*
 * Stores file attachments in the Gn_Attachs table and reads them back, using Dapper calls on the
 * injected connection context. Insert, update, key-based delete and listing first turn the module
 * and note flag into a group name through GetSystemName. That name is written into the SQL text as
 * a literal, while key, date, caption, file name and data go in as parameters. Rows are reached
 * either by Id or by group plus SanadKey. Listing returns only id, file name and size, and the
 * bytes come from a separate call by Id.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.Attachment;
using RENNOTIA.Valtelix.Domain.Entities.General;
using Attachment = RENNOTIA.Valtelix.Domain.Entities.General.Attachment;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

/// <summary>
/// Attachments are grouped by a GroupName derived from the module, plus a SanadKey.
/// </summary>
internal sealed class AttachmentRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext), IAttachmentRepository
{
    public async Task InsertAsync(Attachment entity,bool isNote = false)
    {
        // isNote overrides the module, so note attachments from every module share the "HesabNote"
        // group.
        var systemName = GetSystemName(entity.SystemName, isNote);
        var sql = $"""
                   INSERT INTO Gn_Attachs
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
                              ,@Data)
                   """;

        // Dapper builds the parameters from the entity's properties, so @Key, @Date, @Caption,
        // @FileName and @Data must match property names on Attachment.
        await _connectionContext.ExecuteAsync(sql,new DynamicParameters(entity));
    }

    public async Task UpdateAsync(Attachment entity, bool isNote = false)
    {
        var systemName = GetSystemName(entity.SystemName, isNote);
        // Only the key and group change. File name, caption, date and data stay as they were.
        var sql = $"""
                   UPDATE Gn_Attachs 
                      SET SanadKey = @Key
                         ,GroupName = N'{systemName}'
                    WHERE Id = @Code 
                   """;
        // @Code is read from the entity's Code property. If no row has that Id, nothing changes.
        await _connectionContext.ExecuteAsync(sql,new DynamicParameters(entity));
    }

    /// <summary>
    /// Deletes by Id alone, whatever the group. An unknown Id deletes nothing.
    /// </summary>
    public async Task DeleteAsync(long code)
    {
        var sql = """
                  DELETE Gn_Attachs WHERE Id = @Code
                  """;

        await _connectionContext.ExecuteAsync(sql,new { Code = code });
    }

    public async Task DeleteByKeyAsync(SystemModule subSystem, IEnumerable<string> keys, bool isNote = false)
    {
        var systemName = GetSystemName(subSystem, isNote);
        // Dapper expands IN @Keys to one parameter per key. An empty list matches no row, so
        // nothing is deleted.
        var sql = $"""
                   DELETE Gn_Attachs 
                    WHERE GroupName = N'{systemName}' 
                      AND SanadKey IN @Keys
                   """;

        await _connectionContext.ExecuteAsync(sql,new { Keys = keys });
    }

    public async Task<IEnumerable<AttachmentDto>> GetByKeyAsync(SystemModule subSystem ,string key , bool isNote = false)
    {
        var systemName = GetSystemName(subSystem, isNote);
        var sql = $"""
                   SELECT Code=Id
                         ,FileName
                         ,Size = ROUND(DATALENGTH(AttachData)/1024,0) 
                     FROM Gn_Attachs
                    WHERE GroupName = N'{systemName}'
                      AND SanadKey = @Key
                   """;
        // The selected columns are aliased to the names Dapper matches against AttachmentDto.
        return await _connectionContext.QueryAsync<AttachmentDto>(sql,new{Key= key});
    }

    public async Task<byte[]> GetDataAsync(long code)
    {
        var sql = """
                  SELECT AttachData FROM Gn_Attachs WHERE Id = @Code
                  """;

        // Returns null when no attachment has this Id.
        return await _connectionContext.QueryFirstOrDefaultAsync<byte[]>(sql,new { Code = code });
    }

    /// <summary>
    /// The returned text goes inside N'...' in each query, so it is part of the SQL itself, not a
    /// parameter.
    /// </summary>
    private string GetSystemName(SystemModule subSystem , bool isNote = false)
    {
        if (isNote)
        {
            return "HesabNote";
        }
        
        // Any module not listed maps to the empty string, so all such modules share one group.
        return subSystem switch
        {
            SystemModule.Hesabdari => "Hesab",
            SystemModule.Sale => "Sale",
            SystemModule.Hoghoogh => "Hogug",
            _ => ""
        };
    }
}
