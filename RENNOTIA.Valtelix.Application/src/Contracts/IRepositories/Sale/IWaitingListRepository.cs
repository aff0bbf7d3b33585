/*
 * Declares storage for waiting lists: insert, delete and single read by long code, a header list
 * and the current highest code.
 */
using RENNOTIA.Valtelix.Application.DTOs.Sale.WaitingList;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale.WaitingListAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;

public interface IWaitingListRepository
{
    Task InsertAsync(WaitingList entity);
    Task DeleteAsync(long code);

    /// <summary>
    /// saleSystemCode is a byte and correspondentTitle a required string; only code may be null.
    /// </summary>
    Task<ResultSet<WaitingListHeaderDto>> GetAllAsync(byte saleSystemCode, string correspondentTitle,
        long? code);

    Task<WaitingListDto> GetAsync(long code);
    Task<long> GetMaxCodeAsync();
}
