/*
 * Declares storage for product label print templates keyed by int codes, with entity insert and
 * update, delete and read by code, and a CodeNameModel item lookup whose page number defaults to
 * null.
 */
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductLabelPrintTemplate;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;

public interface IProductLabelPrintTemplateRepository
{
    Task InsertAsync(ProductLabelPrintTemplate entity);
    Task UpdateAsync(ProductLabelPrintTemplate entity);
    Task DeleteAsync(int code);
    Task<ProductLabelPrintTemplateDto> GetAsync(int code);
    Task<ResultSet<CodeNameModel>> GetItemsAsync(string? search = null, string? selectedCode = null,
        int? pageNo = null);
}
