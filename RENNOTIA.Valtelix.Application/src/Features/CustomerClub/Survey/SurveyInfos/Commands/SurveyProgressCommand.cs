/*
 * Runs one step of a survey's step-based workflow. The command carries the current step number and
 * two survey models. The handler passes them unchanged to the step context and reports success
 * once that call completes.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Commands;

public class SurveyProgressCommand : IRequest<BaseCommandResponse<bool>>
{
	public SurveyModifyDto Model { get; set; }
	public SurveyModifyDto Data { get; set; }
	public short CurrentStep { get; set; }
}


internal sealed class SurveyProgressCommandHandler(ISurveyStepContext stepContext) : IRequestHandler<SurveyProgressCommand, BaseCommandResponse<bool>>
{
	private readonly ISurveyStepContext _stepContext = stepContext;
	public async Task<BaseCommandResponse<bool>> Handle(SurveyProgressCommand request, CancellationToken cancellationToken)
	{
		// Exceptions from the step context propagate, and success is returned only after
		// ExecuteAsync finishes.
		await _stepContext.ExecuteAsync(
			request.CurrentStep,
			request.Model,
			request.Data,
			cancellationToken);

		return BaseCommandResponse<bool>.Success(true, "عملیات با موفقیت انجام شد");
	}
}
