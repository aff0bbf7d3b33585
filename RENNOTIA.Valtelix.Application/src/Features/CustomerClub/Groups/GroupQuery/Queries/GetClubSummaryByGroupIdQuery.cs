/*
 * Fetches summaries for a chosen set of club groups. The query's list of group ids goes straight
 * to the club group query repository, and the list of summaries it returns is wrapped in a success
 * response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Group;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Groups.GroupQuery.Queries
{
    public class GetClubSummaryByGroupIdQuery : IRequest<BaseCommandResponse<List<ClubGroupSummaryDto>>>
    {
      /// <summary>
      /// The handler does not check for a null or empty list or remove duplicates; the list reaches
      /// the repository as given.
      /// </summary>
      public List<int> Ids { get; set; }
    }

    /// <summary>
    /// Get summary of club groups by their ids
    /// </summary>
    internal sealed class GetClubSummaryByGroupIdQueryHandler : IRequestHandler<GetClubSummaryByGroupIdQuery, BaseCommandResponse<List<ClubGroupSummaryDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetClubSummaryByGroupIdQueryHandler(
            IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<List<ClubGroupSummaryDto>>> Handle(GetClubSummaryByGroupIdQuery request, CancellationToken cancellationToken)
        {
            // Every requested id is handed over at once in a single repository call, not one call
            // per group.
            var result = await _unitOfWorkContext.GetUnitOfWork().ClubGroupQueryRepository.GetClubGroupSummaryByGroupId(request.Ids);
            return BaseCommandResponse<List<ClubGroupSummaryDto>>.Success(result, "عملیات با موفقیت انجام شد");
        }
    }
}
