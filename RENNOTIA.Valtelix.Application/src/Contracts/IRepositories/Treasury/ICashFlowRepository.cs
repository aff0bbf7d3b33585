/*
 * Declares storage for cash flow entries keyed by short codes. Both listings are split by a
 * required CostIncomeCommandType, and a further check looks for links from treasury document
 * items.
 */
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashFlow;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;
public interface ICashFlowRepository
{
    Task InsertAsync(CashFlow entity);
    Task UpdateAsync(CashFlow entity);
    Task DeleteAsync(short code);
    /// <summary>
    /// type comes first and has no default, so every listing call names the cost or income side.
    /// </summary>
    Task<ResultSet<CashFlowDto>> GetAllAsync(CostIncomeCommandType type, string? filter = null,
        string? sort = null, int pageNo = -1);

    Task<CashFlowDto> GetAsync(short code);
    Task<ResultSet<CashFlowItemDto>> GetItemsAsync(CostIncomeCommandType type, string? search = null,
        string? selectedCode = null);
    Task<bool> HasLinkTrsDocumentItemAsync(short code);
}
