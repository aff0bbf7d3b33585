/*
 * Returns the campaigns that match a filter written against CampaignDto. The predicate is carried
 * over to the Campaign entity, the repository runs it together with the alias map, and Mapster
 * maps the entities back to DTOs.
 */
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Campaign;
using RENNOTIA.Valtelix.Application.Extensions;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.CampaignAggregate;
using System.Linq.Expressions;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.SalesCampaign.Queries
{
    public class GetCampaignQuery : IRequest<BaseCommandResponse<IEnumerable<CampaignDto>>>
    {
        /// <summary>
        /// Filter over CampaignDto members; it is rewritten with OnType before it reaches the
        /// repository.
        /// </summary>
        public Expression<Func<CampaignDto, bool>> predicate { get; set; }
        /// <summary>
        /// Passed through unchanged to CampaignRepository.GetAsync together with the rewritten
        /// predicate.
        /// </summary>
        public Dictionary<string, string> aliasMap { get; set; }
    }

    internal sealed class GetCampaignQueryHandler : IRequestHandler<GetCampaignQuery, BaseCommandResponse<IEnumerable<CampaignDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetCampaignQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<IEnumerable<CampaignDto>>> Handle(GetCampaignQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // The DTO predicate is read as a Campaign predicate (its members by name) so the
            // repository can filter entities, not DTOs.
            Expression<Func<Campaign, bool>> predicate = request.predicate.OnType<CampaignDto, Campaign>();
            IEnumerable<Campaign> result = await unitOfWork.CampaignRepository.GetAsync(predicate, request.aliasMap);

            // TypeAdapter.Adapt maps each Campaign to a CampaignDto using Mapster's configured or
            // name-based mapping.
            return BaseCommandResponse<IEnumerable<CampaignDto>>.Success(TypeAdapter.Adapt<IEnumerable<CampaignDto>>(result), "عملیات با موفقیت انجام شد", Application.Enums.General.SnackType.Default.GetDisplayName());
        }
    }
}
