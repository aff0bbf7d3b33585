/*
 * Declares a single insert for recycle entities.
 */
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;

public interface IRecycleRepository
{
    Task InsertAsync(Recycle entity);
}
