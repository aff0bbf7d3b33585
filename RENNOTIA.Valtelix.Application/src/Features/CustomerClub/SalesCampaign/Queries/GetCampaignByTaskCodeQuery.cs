/*
 * Finds a campaign from the code of its linked user task. The repository first maps the task code
 * to a campaign id. The full DTO is then fetched by sending GetCampaignByIdentityQuery through
 * MediatR.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Campaign;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.SalesCampaign.Queries
{
    public class GetCampaignByTaskCodeQuery : IRequest<BaseCommandResponse<CampaignDto>>
    {
        /// <summary>
        /// The user task id that CreateCampaignCommand stored on the campaign.
        /// </summary>
        public int TaskCode { get; set; }
    }

    internal sealed class GetCampaignByTaskCodeQueryHandler : IRequestHandler<GetCampaignByTaskCodeQuery, BaseCommandResponse<CampaignDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly IMediator _mediator;

        public GetCampaignByTaskCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext , IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _mediator = mediator;
        }

        public async Task<BaseCommandResponse<CampaignDto>> Handle(GetCampaignByTaskCodeQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var id = await unitOfWork.CampaignRepository.GetIdByTaskCodeAsync(request.TaskCode);
            // Whatever id the repository returned is passed on unchanged to the identity query.
            var data = (await _mediator.Send(new GetCampaignByIdentityQuery { Id = id })).Data;

            // The response is built directly rather than through Success, so only Data is set
            // here.
            return new BaseCommandResponse<CampaignDto>()
            {
                Data = data
            };
        }
    }
}
