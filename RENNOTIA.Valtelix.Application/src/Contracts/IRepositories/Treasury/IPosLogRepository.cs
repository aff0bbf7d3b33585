/*
 * Declares a single asynchronous insert for PosLog domain entities into storage.
 */
using RENNOTIA.Valtelix.Domain.Entities.Treasury;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.Treasury;

public interface IPosLogRepository
{
    Task InsertAsync(PosLog entity);
}
