/*
 * Declares translation storage: inserting raw token strings, inserting Gn_Dic items for one
 * language, and reading the dictionary of a language code as DictionaryDto rows.
 */
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using RENNOTIA.Valtelix.Domain.Entities.Translate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Translation
{
    /// <summary>
    /// CmDictionary repository interface
    /// </summary>
    public interface IDictionaryRepository
    {
        #region Methods

        Task InsertTokenAsync(IEnumerable<string> tokens);
        /// <summary>
        /// Takes a concrete List, not an IEnumerable, and one language string for the whole batch.
        /// </summary>
        Task InsertDictionaryAsync(List<Gn_Dic> dictionaryItems, string language);
        Task<IEnumerable<DictionaryDto>> GetDictionaryListAsync(string languageCode);
        #endregion
    }
}
