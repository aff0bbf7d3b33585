/*
 * Declares one company info read, which can name a database and choose whether to load the
 * thumbnail, and one update.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.CompanyInfo;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;

public interface ICompanyInfoRepository
{
    Task<CompanyInfoDto?> GetAsync(bool loadPicThumb, string? databaseName = null);
    Task UpdateAsync(CompanyInfo entity);
}
