/*
 * Recycle contract with a single operation: insert a Recycle entity.
 */
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General
{
  public interface IRecycleRepository
  {
    Task InsertAsync(Recycle entity);
  }
}
