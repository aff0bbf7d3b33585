/*
 * Declares persistence for DefaultSummary records keyed by short codes. Full entities go through
 * insert and update, while the general flag is changed on its own by code. Listing returns
 * ShortCodeNameDto pairs, and separate reads return the entries linked to a product or the general
 * ones.
 */
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DefaultSummary;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Store;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.WareHouse;

public interface IDefaultSummaryRepository
{
    Task InsertAsync(DefaultSummary entity);
    Task UpdateAsync(DefaultSummary entity);
    Task UpdateIsGeneralAsync(short code, bool isGeneral);
    Task DeleteAsync(short code);
    Task<DefaultSummaryDto> GetAsync(short code);
    Task<ResultSet<ShortCodeNameDto>> GetAllAsync(string? filter = null, string? sort = null, int pageNo = -1);
    Task<IEnumerable<ShortCodeNameDto>> GetByProductAsync(long productCode);
    Task<IEnumerable<ShortCodeNameDto>> GetGeneralAsync();
}
