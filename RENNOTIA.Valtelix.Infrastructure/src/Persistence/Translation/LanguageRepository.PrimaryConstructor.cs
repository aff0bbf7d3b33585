/*
 * Reads and adds rows in the Gn_Language table of ValtelixPlusExtDbApp. Listing returns every
 * column ordered by Name. Adding checks the Name first and inserts only when no row has it yet.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Translation;
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Translate;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Translation;

public class LanguageRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext), ILanguageRepository
{
    public async Task<IEnumerable<LanguageDto>> LoadLanguageAsync()
    {
        string sql = "SELECT * FROM ValtelixPlusExtDbApp..Gn_Language ORDER BY Name";
        var result = await _connectionContext.QueryAsync<LanguageDto>(sql);
        return result;
    }

    /// <summary>
    /// When the Name already exists, this returns Error true with Message "ERROR" and inserts
    /// nothing. Otherwise it inserts Name and FullName and returns the response unchanged. The
    /// count and the insert are separate commands.
    /// </summary>
    public async Task<BaseCommandResponse<bool>> InsertLanguageAsync(Gn_Language language)
    {
        var returnValue = new BaseCommandResponse<bool>();
        string sql = " SELECT COUNT(*) FROM ValtelixPlusExtDbApp..Gn_language WHERE Name = @Name";
        int result = await _connectionContext.ExecuteScalarAsync<int>(sql, language);
        if (result > 0)
        {
            returnValue.Error = true;
            returnValue.Message = "ERROR";
            return returnValue;
        }

        sql = " INSERT INTO ValtelixPlusExtDbApp..Gn_language(Name,FullName) VALUES(@Name,@FullName)";
        await _connectionContext.ExecuteAsync(sql, language);
        return returnValue;
    }
}
