/*
 * Deletes a survey. When the survey's settings hold a user task code, the linked user task is
 * removed first by sending a separate delete command through the mediator.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.Questions.Commands;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Commands;

internal sealed class DeleteSurveyInfoCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
	: IRequestHandler<DeleteSurveyInfoCommand, BaseCommandResponse<bool>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
	private readonly IMediator _mediator = mediator;

	public async Task<BaseCommandResponse<bool>> Handle(DeleteSurveyInfoCommand request, CancellationToken cancellationToken)
	{
		var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
		// The full survey data is loaded here to read the settings' user task code before the
		// survey row is deleted.
		var allSurveyInfo = await unitOfWork.SurveyInfoRepository.GetAllSurveyData(request.Id);

		// Surveys with no user task code skip the mediator call and go straight to deletion.
		if (allSurveyInfo.SurveySetting.UserTaskCode.HasValue)
		{
			await _mediator.Send(new DeleteUserTaskCommand()
			{
				Code = Convert.ToInt32(allSurveyInfo.SurveySetting.UserTaskCode.Value)
			}, cancellationToken);
		}

		bool result = await unitOfWork.SurveyInfoRepository.DeleteByIdentityAsync(request.Id);
		// The repository's result is wrapped in Success either way, so a false delete still yields
		// a success response carrying false.
		return BaseCommandResponse<bool>.Success(result, "عملیات با موفقیت انجام شد");
	}
}
