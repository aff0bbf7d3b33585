/*
 * Read-only queries for customer club groups. They return a paged, filterable list of group
 * settings with their groups, the output of a group-growth stored procedure, and the distinct
 * names of groups referenced by customer summaries. Filtering, sorting and paging of the list are
 * handed to the inherited GetAllAsync.
 */
using System.Linq.Expressions;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.CustomerClub.Group;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Group;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.CustomerClub.Group;

public class ClubGroupQueryRepository : GenericRepository, IClubGroupQueryRepository
{
    public ClubGroupQueryRepository(IConnectionContext connectionContext, ITokenHelper tokenHelper, ITranslate translate) : base(connectionContext)
    {
    }

    /// <summary>
    /// این متد اطلاعات لازم نمایش به صفحه شرایط گروه مشتری
    /// </summary>
    public async Task<ResultSet<ClubGroupQueryDto>> GetClubGroupWithSettingAsync(string filter, string sort = null, int pageNo = 1)
    {
        // The LEFT JOIN starts from the settings table, so a setting with no group still appears,
        // with its Gr columns null.
        var sql = @"SELECT Gr.Id
	,Gr.ClubGroupSettingId
	,Gr.GroupName
	,Gr.MinPurchase
	,Gr.MaxPurchase
	,Gr.MinPurchaseQuantity
	,Gr.MaxPurchaseQuantity
	,Gs.HasTimeLimit
	,Gs.PurchaseCount
	,Gs.TimeInterval
	,Gs.CanDowngrade
	,Gs.IsActive
FROM dbo.Club_GroupSetting Gs
LEFT JOIN dbo.Club_Group Gr ON Gr.ClubGroupSettingId = Gs.Id";



        return await GetAllAsync<ClubGroupQueryDto>(sql, filter, pageNo, sort);
    }

    public async Task<List<CustomerGroupGrowthDto>> GetCustomerGroupGrowth()
    {
       // The procedure is called with no parameters, and its rows are materialised into a List.
       var result= await _connectionContext.QuerySpAsync<CustomerGroupGrowthDto>("Sp_Club_CalculateGroupGrowth_LastUpdate");
       return result.ToList();
    }

    public async Task<List<ClubGroupSummaryDto>> GetClubGroupSummaryByGroupId(List<int> ids)
    {
       // Dapper expands IN @Ids into one parameter per id. DISTINCT returns each group name once,
       // even when many summary rows point at the same group.
       var sql = @"SELECT DISTINCT gr.GroupName
FROM Club_CustomerGroupsSummary grs
INNER JOIN Club_Group gr ON gr.Id=grs.ClubGroupId
WHERE ClubGroupId IN @Ids;";

       var result=await _connectionContext.QueryAsync<ClubGroupSummaryDto>(sql, new {Ids=ids});
       return result.ToList();
    }
}
