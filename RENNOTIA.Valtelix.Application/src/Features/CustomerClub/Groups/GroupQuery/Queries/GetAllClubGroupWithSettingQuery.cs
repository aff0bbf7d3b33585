/*
 * Returns a filtered, sorted, paged list of club groups with their settings. The query inherits
 * its filter, sort and page number from FilterModel. The handler forwards them to the club group
 * query repository, filling in a default sort, and wraps the result set in a success response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Group;
using System.Threading;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.GroupQuery.Queries
{
    public class GetAllClubGroupWithSettingQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ClubGroupQueryDto>>>
    {
    }

    /// <summary>
    /// Get List of GroupSetting for monitor them 
    /// </summary>
    internal sealed class GetAllClubGroupWithSettingQueryHandler : IRequestHandler<GetAllClubGroupWithSettingQuery, BaseCommandResponse<ResultSet<ClubGroupQueryDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAllClubGroupWithSettingQueryHandler(
            IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<ClubGroupQueryDto>>> Handle(GetAllClubGroupWithSettingQuery request, CancellationToken cancellationToken)
        {
            // Only a null Sort is replaced, with "MinPurchase"; for example Sort "Title" stays
            // "Title". An empty string is not null, so it passes through unchanged.
            var result = await _unitOfWorkContext.GetUnitOfWork().ClubGroupQueryRepository.GetClubGroupWithSettingAsync(request.Filter
                                                                                                                      ,request.Sort == null ? "MinPurchase" : request.Sort
                                                                                                                      ,request.PageNo);
            return BaseCommandResponse<ResultSet<ClubGroupQueryDto>>.Success(result, "عملیات با موفقیت انجام شد");
        }
    }
}
