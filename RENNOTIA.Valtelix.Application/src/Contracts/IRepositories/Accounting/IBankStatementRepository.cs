/*
 * Declares the persistence calls for bank statements, their items and the links between accounting
 * documents and statement items. The statement, its items and its links are each written through
 * their own members.
 */
using RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
public interface IBankStatementRepository
{
    Task InsertAsync(BankStatement entity);
    Task InsertItemAsync(BankStatementItem entity);
    Task InsertDiscrepancyLinkAsync(DocumentBankStatementLink entity);

    Task UpdateAsync(BankStatement entity);
    Task UpdateItemAsync(BankStatementItem entity);

    Task DeleteAsync(long code);
    /// <summary>
    /// Items are deleted by a collection of codes in one call, while items are inserted and updated
    /// one entity at a time.
    /// </summary>
    Task DeleteItemAsync(IEnumerable<long> itemCodes);
    Task DeleteDiscrepancyLinkAsync(IEnumerable<long> linkCodes);

    Task<BankStatementDto> GetAsync(long code);
    Task<BankStatementBalanceDto> GetBalanceAsync(long code, DateTime? toDate);

    /// <summary>
    /// pageNo defaults to -1 here but to 0 in GetAllItemAsync, so callers that rely on the defaults
    /// send different paging values to the two lists.
    /// </summary>
    Task<ResultSet<BankStatementDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1);
    Task<ResultSet<BankStatementItemDto>> GetAllItemAsync(DateTime? fromDate = null, DateTime? toDate = null,
        long? bankStatementCode = null, bool? hasDiscrepancyLink = null, string? selectionCriteria = null,
        string? filter = null, string? sort = null, int pageNo = 0);
    /// <summary>
    /// Takes the same criteria as GetAllItemAsync without sort and page, plus a required
    /// actionFooter, so both can be called with matching filters.
    /// </summary>
    Task<BankStatementItemActionDto> GetItemActionAsync(string actionFooter, DateTime? fromDate = null, DateTime? toDate = null,
        long? bankStatementCode = null, bool? hasDiscrepancyLink = null, string? selectionCriteria = null, string? filter = null);

    Task<bool> HasLinkDocumentAsync(long documentNumber, short fiscalYear);
    Task<bool> HasItem(long code);

    #region template
    Task<ResultSet<CodeNameModel>> GetTemplateItemsAsync();
    #endregion template

    Task InsertLogAsync(string description, string operationName, string keyValue);
}
