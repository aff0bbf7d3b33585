/*
 * Declares read-only access to value added tax entries. It covers a single CodeNameModel read by
 * int code, a document-type link check, product tax rows and an item list.
 */
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ValueAddedTax;
using RENNOTIA.Valtelix.Application.Models;
namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;

/// <summary>
/// ValueAddedTax repository
/// </summary>
public interface IValueAddedTaxRepository
{
    Task<CodeNameModel> GetAsync(int code);
    Task<bool> HasLinkDocumentTypeAsync(int documentTypeCode);
    /// <summary>
    /// All three filters are optional and default to null.
    /// </summary>
    Task<IEnumerable<ValueAddedTaxProductDto>> GetProductsAsync(DateTime? date = null, long? documentTypeCode = null, long? productCode = null);
    Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null);
}
