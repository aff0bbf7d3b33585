/*
 * Declares adding a Gn_Language and loading the languages as LanguageDto rows.
 */
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Translate;
namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Translation
{
    /// <summary>
    /// Cm Language repository interface
    /// </summary>
    public interface ILanguageRepository
    {
        /// <summary>
        /// Reports its outcome through BaseCommandResponse&lt;bool&gt;, not the bare Task returned
        /// by the other repository inserts here.
        /// </summary>
        Task<BaseCommandResponse<bool>> InsertLanguageAsync(Gn_Language language);
        Task<IEnumerable<LanguageDto>> LoadLanguageAsync();
    }
}
