/*
 * Declares storage operations for fund transfer requests: entity-based insert and update, bulk
 * delete by codes, and paged listing filtered by FundTransferRequestType. An action summary is
 * built for the same filters plus a caller-supplied footer string. A separate group of members
 * links requests to treasury documents by serial, and sets, reads and removes that link.
 */
using RENNOTIA.Valtelix.Application.DTOs.Treasury.FundTransferRequest;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;

public interface IFundTransferRequestRepository
{
    Task InsertAsync(FundTransferRequest entity);
    Task UpdateAsync(FundTransferRequest entity);
    Task UpdateTrsDocumentSerialAsync(long code, long trsDocumentSerial);
    Task DeleteAsync(IEnumerable<long> codes);
    Task<FundTransferRequestDto> GetAsync(long code);
    Task<ResultSet<FundTransferRequestDto>> GetAllAsync(FundTransferRequestType type, string? selectionCriteria = null, string? filter = null,
        string? sort = null, int pageNo = 0);
    Task<FundTransferRequestActionDto> GetAllActionAsync(FundTransferRequestType type, string actionFooter, string? selectionCriteria = null,
        string? filter = null);
    Task UnLinkTreasuryDocumentAsync(IEnumerable<long> trsDocumentSerials);
    /// <summary>
    /// Both filters are nullable and optional, so a caller may pass serials, codes or neither.
    /// </summary>
    Task<IEnumerable<long>> GetTrsDocumentSerialsAsync(IEnumerable<long>? trsDocumentSerials = null, IEnumerable<long>? codes = null);
}
