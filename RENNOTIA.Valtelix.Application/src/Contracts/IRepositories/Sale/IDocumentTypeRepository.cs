/*
 * Declares storage operations for document types keyed by an int code. It lives in the Sale
 * contracts but uses the WareHouse DTOs and the Store domain entity. It offers paged and parent
 * lists, filtered lookup items, a top item per parent kind, and an existence check.
 */
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DocumentType;
using RENNOTIA.Valtelix.Application.Enums.Sale.DocumentType;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale
{
    public interface IDocumentTypeRepository
    {
        Task InsertAsync(DocumentType entity);

        Task UpdateAsync(DocumentType entity);

        Task DeleteAsync(int code);

        Task<DocumentTypeDto> GetAsync(int code);

        /// <summary>
        /// isSale is an optional bool? filter, and pageNo defaults to 0.
        /// </summary>
        Task<ResultSet<DocumentTypeDto>> GetAllAsync(
            bool? isSale = null,
            string? filter = null,
            string? sort = null,
            int pageNo = 0);

        /// <summary>
        /// Accepts only the isSale filter and returns DocumentTypeParentDto rows.
        /// </summary>
        Task<ResultSet<DocumentTypeParentDto>> GetParentItemsAsync(
            bool? isSale = null);

        /// <summary>
        /// Every filter is optional and defaults to null, including the StateInOut enum and the
        /// inventory flag.
        /// </summary>
        Task<ResultSet<DocumentTypeItemDto>> GetItemsAsync(
            bool? isSale = null,
            int? parentCode = null,
            StateInOut? stateInOut = null,
            bool? isInventoryEffectable = null,
            string? search = null,
            string? selectedCode = null);

        /// <summary>
        /// Takes a DocumentTypeParent enum value and returns a single CodeNameModel.
        /// </summary>
        Task<CodeNameModel> GetTopByParentAsync(DocumentTypeParent documentTypeParent);

        /// <summary>
        /// Uses the same int key as GetAsync and DeleteAsync.
        /// </summary>
        Task<bool> IsEntityExistsAsync(int code);
    }
}
