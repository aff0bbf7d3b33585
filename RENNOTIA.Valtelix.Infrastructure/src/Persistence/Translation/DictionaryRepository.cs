/*
 * Maintains translation tokens in Gn_DicTokens and per-language translations in Gn_Dic, both in
 * the ValtelixPlusExtDbApp database. Tokens are added without duplicates, a language's
 * translations are replaced as a whole, and the list read joins each token to its translation in
 * one language.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Translation;
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using RENNOTIA.Valtelix.Domain.Entities.Translate;
using System.Text;
using System.Threading.Tasks;
using Utils;


namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Translation;

public class DictionaryRepository : GenericRepository, IDictionaryRepository
{
    public DictionaryRepository(IConnectionContext connectionContext) : base(connectionContext)
    {

    }

    public async Task InsertTokenAsync(IEnumerable<string> tokens)
    {
        var builder = new StringBuilder();
        foreach (var item in tokens)
        {
            // Quotes are doubled to fit the N'...' literal, so O'Neil becomes N'O''Neil', and a
            // null token gives N''. IF NOT EXISTS skips stored tokens, and an empty sequence sends
            // an empty script.
            var token = item?.Replace("'", "''");
            builder.Append($"IF NOT EXISTS(SELECT Code FROM ValtelixPlusExtDbApp..Gn_DicTokens WHERE Token = N'{token}')\r\nINSERT INTO ValtelixPlusExtDbApp..Gn_DicTokens(Token) VALUES(N'{token}')");
        }
        await _connectionContext.ExecuteAsync(builder.ToString());
    }

    public async Task<IEnumerable<DictionaryDto>> GetDictionaryListAsync(string languageCode)
    {
        string strsql = " \r\n" +
            "                                SELECT TokenCode = Tk.Code\r\n" +
            "                                      ,Name = Tk.Token\r\n" +
            "                                      ,Value = Dic.Translate \r\n" +
            "                                FROM ValtelixPlusExtDbApp..Gn_DicTokens Tk \r\n" +
            "                                LEFT JOIN ( \r\n" +
            "                                            SELECT * FROM ValtelixPlusExtDbApp..Gn_Dic WHERE Lang = @LanguageCode\r\n" +
            "                                          ) Dic on Tk.Code = Dic.TokenCode \r\n" +
            "                                ";

        // A null language code is sent as an empty string. Tokens without a translation get a null
        // Value from the left join and sort first.
        return (await _connectionContext.QueryAsync<DictionaryDto>(strsql, new { LanguageCode = languageCode ?? string.Empty })).OrderBy(x => x.Value);
    }

    public async Task InsertDictionaryAsync(List<Gn_Dic> dictionaryItems, string language)
    {
        if (dictionaryItems.Count == 0)
        {
            return;
        }
        StringBuilder builder = new StringBuilder();
        // All the language's rows are deleted in the same command as the inserts, so items with an
        // empty translation end up with no row.
        builder.Append("DELETE ValtelixPlusExtDbApp..Gn_Dic WHERE lang =@Language\r\n");
        foreach (var item in dictionaryItems)
        {
            if (item.Translate.IsEmpty())
            {
                continue;
            }
            // Single quotes in a translation are stored as backticks.
            builder.Append($"INSERT INTO ValtelixPlusExtDbApp..Gn_Dic(Lang,TokenCode,Translate) \r\n" +
                $"VALUES(\r\n" +
                $"   @Language,\r\n" +
                $"   {item.TokenCode},\r\n" +
                $"   N'{item.Translate.Replace("'", "`")}')");
        }
        await _connectionContext.ExecuteAsync(builder.ToString(), new { Language = language ?? string.Empty });
    }
}
