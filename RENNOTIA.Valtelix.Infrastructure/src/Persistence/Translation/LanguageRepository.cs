/*
 * Reads and adds languages in the Gn_Language table of the ValtelixPlusExtDbApp database,
 * whichever database the connection opens.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Translation;
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Translate;
using System.Threading.Tasks;
using Utils;


namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Translation;

public class LanguageRepository : GenericRepository, ILanguageRepository
{
    public LanguageRepository(IConnectionContext connectionContext) : base(connectionContext)
    {

    }
    public async Task<IEnumerable<LanguageDto>> LoadLanguageAsync()
    {
        string sql = "SELECT * FROM ValtelixPlusExtDbApp..Gn_Language ORDER BY Name";

        return await _connectionContext.QueryAsync<LanguageDto>(sql);
    }

    /// <summary>
    /// First counts the rows with the same Name. A match returns Error true with Message ERROR and
    /// inserts nothing. Otherwise the row is inserted and the response is returned with its default
    /// values.
    /// </summary>
    public async Task<BaseCommandResponse<bool>> InsertLanguageAsync(Gn_Language language)
    {
        var returnValue = new BaseCommandResponse<bool>();

        string sql = " SELECT COUNT(*) FROM ValtelixPlusExtDbApp..Gn_language WHERE Name = @Name";
        // Dapper binds @Name from the language object's Name property.
        var count = await _connectionContext.ExecuteScalarAsync<int>(sql, language);
        if (count > 0)
        {
            returnValue.Error = true;
            returnValue.Message = "ERROR";
            return returnValue;
        }
        sql = " INSERT INTO ValtelixPlusExtDbApp..Gn_language(Name,FullName) VALUES(@Name,@FullName)";
        await _connectionContext.ExecuteAsync(sql, language);
        return returnValue; ;
    }

}
