/*
 * Declares the campaign repository: insert, update and delete by int id, conversion between a
 * campaign id and its task code, and reads filtered by LINQ expression predicates or by dates and
 * an active flag.
 */
using System.Linq.Expressions;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Campaign;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.CampaignAggregate;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.CustomerClub;

#pragma warning disable CS1591
public interface ICampaignRepository
{
    Task InsertAsync(Campaign entity);
    Task<bool> UpdateAsync(Campaign entity);
    Task<bool> DeleteByIdentityAsync(int identity);
    Task<int> GetTaskCodeAsync(int id);
    Task<int> GetIdByTaskCodeAsync(int taskCode);
    Task<CampaignDto> GetByIdentity(int id);

    Task<ResultSet<CampaignHeaderDto>> GetAllAsync(Expression<Func<CampaignHeaderDto, bool>> predicate,
        string filter, string sort, int pageNo);

    /// <summary>
    /// Takes an expression over the Campaign entity itself rather than a DTO; aliasMap defaults to
    /// null.
    /// </summary>
    Task<IEnumerable<Campaign>> GetAsync(Expression<Func<Campaign, bool>> predicate,
        Dictionary<string, string> aliasMap = null);

    Task<IEnumerable<CampaignDto>> GetAllByDetailAsync(DateTime? startDate = null, DateTime? endDate = null,
        bool? isActive = null);
}
