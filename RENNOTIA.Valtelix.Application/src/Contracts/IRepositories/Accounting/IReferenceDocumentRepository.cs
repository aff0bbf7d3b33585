/*
 * Declares the storage contract for reference documents within a fiscal year. It takes bulk state
 * changes, confirmation changes and deletion over lists of codes, plus a confirmation check, a
 * paged list with a matching footer query, and a log write.
 */
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.ReferenceDocument;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;

public interface IReferenceDocumentRepository
{
    #region Commands

    Task InsertAsync(ReferenceDocument entity);
    /// <summary>
    /// Fiscal year comes first here, while DeleteAsync below takes the codes first and the fiscal
    /// year second.
    /// </summary>
    Task UpdateStateAsync(short fiscalYear, IEnumerable<long> codes, bool state);
    Task DeleteAsync(IEnumerable<long> codes, short fiscalYear);

    #endregion

    #region Queries

    /// <summary>
    /// Returns one bool for the whole list of codes.
    /// </summary>
    Task<bool> IsConfirmedAsync(short fiscalYear, IEnumerable<long> codes);

    /// <summary>
    /// pageNo defaults to -1. GetActionAsync takes the same filters after actionFooter, without
    /// sort and pageNo.
    /// </summary>
    Task<ResultSet<ReferenceDocumentDto>> GetAllAsync(short fiscalYear, DateTime? fromDate = null,
        DateTime? toDate = null, bool? state = null, string? selectionCriteria = null,
        string? filter = null, string? sort = null, int pageNo = -1);

    Task<ReferenceDocumentActionDto> GetActionAsync(string actionFooter, short fiscalYear, DateTime? fromDate = null,
        DateTime? toDate = null, bool? state = null, string? selectionCriteria = null, string? filter = null);

    #endregion

    Task InsertLogAsync(string description, string operationName, string keyValue);

    /// <summary>
    /// Confirms, or takes back the confirmation of, the listed reference documents of the fiscal year.
    /// </summary>
    Task ChangeConfirmationStateAsync(short fiscalYear, IEnumerable<long> codes, bool confirmationState);
}
