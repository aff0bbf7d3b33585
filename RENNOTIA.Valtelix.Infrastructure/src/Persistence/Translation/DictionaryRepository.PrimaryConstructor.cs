/*
 * Maintains the translation dictionary in ValtelixPlusExtDbApp, where Gn_DicTokens holds token
 * texts and Gn_Dic holds per-language translations keyed by token code. Both insert methods build
 * a multi-statement script with numbered parameters and send it as a single command, or in chunks
 * for large dictionaries. InsertDictionaryAsync replaces a language's entries wholesale instead of
 * merging them. GetDictionaryListAsync pairs every token with its translation, if any, for one
 * language.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Translation;
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using RENNOTIA.Valtelix.Domain.Entities.Translate;
using System.Text;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Translation;

public class DictionaryRepository(IConnectionContext connectionContext) : GenericRepository(connectionContext), IDictionaryRepository
{
    public async Task InsertTokenAsync(IEnumerable<string> tokens)
    {
        var script = new StringBuilder();
        var parameters = new DynamicParameters();
        int index = 0;
        foreach (string sentence in tokens)
        {
            // Each token gets its own parameter (@Token0, @Token1, ...), and a null token is
            // stored as empty text. The statements run in order, so a token repeated within one
            // call is inserted only once: the later IF NOT EXISTS sees the earlier insert.
            string name = "@Token" + index++;
            parameters.Add(name, sentence ?? "");
            script.Append("IF NOT EXISTS(SELECT Code FROM ValtelixPlusExtDbApp..Gn_DicTokens WHERE Token = " + name + ")\r\n" +
                             "INSERT INTO ValtelixPlusExtDbApp..Gn_DicTokens(Token) VALUES(" + name + ")\r\n");
        }
        await _connectionContext.ExecuteAsync(script.ToString(), parameters);
    }

    public async Task<IEnumerable<DictionaryDto>> GetDictionaryListAsync(string languageCode)
    {
        // The LEFT JOIN keeps tokens that have no translation for the language, with Value null.
        // The in-memory sort places those first.
        string sql = " \r\n                                SELECT TokenCode = Tk.Code\r\n                                      ,Name = Tk.Token\r\n                                      ,Value = Dic.Translate \r\n                                FROM ValtelixPlusExtDbApp..Gn_DicTokens Tk \r\n                                LEFT JOIN ( \r\n                                            SELECT * FROM ValtelixPlusExtDbApp..Gn_Dic WHERE Lang = @LanguageCode\r\n                                          ) Dic on Tk.Code = Dic.TokenCode \r\n                                ";
        var result = await _connectionContext.QueryAsync<DictionaryDto>(sql, new { LanguageCode = languageCode });
        return result.OrderBy(x => x.Value);
    }

    public async Task InsertDictionaryAsync(List<Gn_Dic> dictionaryItems, string language)
    {
        // An empty list returns before the DELETE, so the language's existing translations are
        // left untouched.
        if (dictionaryItems.Count == 0)
        {
            return;
        }

        var script = new StringBuilder();
        var parameters = new DynamicParameters();
        parameters.Add("@Language", language);
        // The DELETE travels only in the first command, ahead of the first inserts. Items with
        // empty Translate are skipped, so a list holding only such items still clears the
        // language. Apostrophes in translations are stored as backticks.
        script.Append("DELETE ValtelixPlusExtDbApp..Gn_Dic WHERE lang =@Language\r\n");
        int index = 0;
        foreach (var item in dictionaryItems)
        {
            if (!item.Translate.IsEmpty())
            {
                string tokenName = "@TokenCode" + index;
                string translateName = "@Translate" + index;
                // The index counts only inserted items, so the chunk size follows the number of
                // parameters, not positions in the list.
                index++;
                parameters.Add(tokenName, item.TokenCode);
                parameters.Add(translateName, item.Translate.Replace("'", "`"));
                script.Append("INSERT INTO ValtelixPlusExtDbApp..Gn_Dic(Lang,TokenCode,Translate) \r\n" +
                              $"VALUES(\r\n   @Language,\r\n   {tokenName},\r\n   {translateName})\r\n");
                // A command may carry at most 2100 parameters, so the script is sent every 1000
                // items (2001 parameters with @Language).
                if (index % 1000 == 0)
                {
                    await _connectionContext.ExecuteAsync(script.ToString(), parameters);
                    script.Clear();
                    parameters = new DynamicParameters();
                    parameters.Add("@Language", language);
                }
            }
        }
        // Sends the remaining statements. This is skipped when the inserts ended exactly on a
        // multiple of 1000, since the script was cleared after that chunk.
        if (script.Length > 0)
        {
            await _connectionContext.ExecuteAsync(script.ToString(), parameters);
        }
    }
}
