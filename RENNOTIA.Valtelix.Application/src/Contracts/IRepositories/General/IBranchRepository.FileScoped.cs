/*
 * Declares branch insert, update and delete, plus a nullable read of the current branch for a user
 * code in a named database.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.Branch;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;

public interface IBranchRepository
{
    Task InsertAsync(Branch entity);
    Task UpdateAsync(Branch entity);
    Task DeleteAsync(long code);
    Task<BranchDto?> GetCurrentAsync(int userCode, string databaseName);
}
