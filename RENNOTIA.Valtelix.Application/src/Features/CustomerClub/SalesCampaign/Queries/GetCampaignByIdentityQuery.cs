/*
 * Loads one campaign by id and completes it with data held on its linked user task. The repository
 * row is read first. Its TaskCode is then sent as a GetUserTaskQuery through the mediator, and the
 * task's conditions and SMS notification settings are copied onto the campaign before the local
 * dates are set.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Campaign;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.SalesCampaign.Queries;

public class GetCampaignByIdentityQuery : IRequest<BaseCommandResponse<CampaignDto>>
{
	public int Id { get; set; }
}
internal sealed class GetCampaignByIdentityQueryHandler : IRequestHandler<GetCampaignByIdentityQuery, BaseCommandResponse<CampaignDto>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;

	private readonly IMediator _mediator;

	public GetCampaignByIdentityQueryHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
	{
		this._unitOfWorkContext = unitOfWorkContext;
		this._mediator = mediator;
	}

	public async Task<BaseCommandResponse<CampaignDto>> Handle(GetCampaignByIdentityQuery request, CancellationToken cancellationToken)
	{
		CampaignDto campaign = await this._unitOfWorkContext.GetUnitOfWork().CampaignRepository.GetByIdentity(request.Id);
		if (campaign == null)
		{
			// A missing id is not an error: the caller gets a success holding an empty
			// CampaignDto, and no user task is queried.
			return BaseCommandResponse<CampaignDto>.Success(new CampaignDto());
		}
		var userTaskDataResult = (await this._mediator.Send(new GetUserTaskQuery
		{
			Code = campaign.TaskCode
		}, cancellationToken)).Data;
		campaign.Conditions = userTaskDataResult.ConditionsNew;
		// Field names differ between the two types: TimeType becomes OffsetType and ValueType
		// becomes Offset.
		campaign.Notification = new CampaignNotificationsDto
		{
			TemplateCode = userTaskDataResult.SmsTemplateCode,
			TemplateName = userTaskDataResult.SmsTemplateName,
			SendType = userTaskDataResult.SendType,
			OffsetType = userTaskDataResult.TimeType,
			Offset = userTaskDataResult.ValueType
		};
		campaign.StartDateLocal = campaign.StartDate.GetSystemDate();
		campaign.EndDateLocal = campaign.EndDate.GetSystemDate();
		return BaseCommandResponse<CampaignDto>.Success(campaign);
	}
}
