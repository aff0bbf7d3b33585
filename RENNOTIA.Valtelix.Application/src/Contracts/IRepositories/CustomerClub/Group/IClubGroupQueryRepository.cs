/*
 * Declares three read queries for club groups: a paged list with settings, a growth list, and
 * summaries for given group ids.
 */
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Group;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IRepositories.CustomerClub.Group;

#pragma warning disable CS1591
public interface IClubGroupQueryRepository
{
   Task<ResultSet<ClubGroupQueryDto>> GetClubGroupWithSettingAsync( string filter, string sort, int pageNo);

   Task<List<CustomerGroupGrowthDto>> GetCustomerGroupGrowth();
   Task<List<ClubGroupSummaryDto>> GetClubGroupSummaryByGroupId(List<int> ids);
}
