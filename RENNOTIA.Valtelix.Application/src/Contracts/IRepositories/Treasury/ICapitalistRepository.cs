/*
 * Declares storage for capitalists keyed by long codes. It covers insert, update, delete, single
 * read, a paged header list, a CodeNameModel item list, link checks against correspondents and
 * capitalist types, an existence check, the current highest code and a log insert.
 */
using RENNOTIA.Valtelix.Domain.Entities.Treasury.CapitalistAggregate;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Capitalist;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury
{
    /// <summary>
    /// TrsCapitalist repository
    /// </summary>
    public interface ICapitalistRepository
    {
        Task InsertAsync(Capitalist entity);
        Task UpdateAsync(Capitalist entity);
        Task DeleteAsync(long code);
        Task<CapitalistDto> GetAsync(long code);
        /// <summary>
        /// pageNo defaults to -1 here, while the capitalist type list defaults to 0.
        /// </summary>
        Task<ResultSet<CapitalistHeaderDto>> GetAllAsync(string filter = null,
            string sort = null, int pageNo = -1);
        
        Task<ResultSet<CodeNameModel>> GetItemsAsync(string search = null,
            string selectedCode = null);
        Task<bool> HasLinkCorrespondentAsync(long correspondentCode);
        Task<bool> HasLinkCapitalistTypeAsync(long capitalistTypeCode);
        Task<bool> IsEntityExistsAsync(long code);
        Task<long> GetMaxCodeAsync();
        Task InsertLogAsync(string description, string operationName, string keyValue);
    }
}
