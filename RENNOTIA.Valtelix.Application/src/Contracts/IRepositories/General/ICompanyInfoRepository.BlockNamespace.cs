/*
 * Company info contract: a read that can load a thumbnail picture and can target a named database,
 * and an update from the entity.
 */
using RENNOTIA.Valtelix.Application.DTOs.General.CompanyInfo;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.General
{
    public interface ICompanyInfoRepository
    {
        Task<CompanyInfoDto> GetAsync(bool loadPicThumb, string? databaseName = null);
        Task UpdateAsync(CompanyInfo entity);
    }
}
