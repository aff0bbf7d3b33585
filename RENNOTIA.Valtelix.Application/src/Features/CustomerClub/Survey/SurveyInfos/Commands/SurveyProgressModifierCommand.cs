/*
 * Carries a survey step number with two survey DTOs and hands them, through MediatR, to an
 * injected step context that performs that step. The handler returns true once the step context's
 * task completes.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Commands
{

    public class SurveyProgressModifierCommand : IRequest<BaseCommandResponse<bool>>
    {
        public SurveyModifyDto Model { get; set; }
        public SurveyModifyDto Data { get; set; }
        public short CurrentStep { get; set; }

    }

    internal sealed class SurveyProgressModifierCommandHandler : IRequestHandler<SurveyProgressModifierCommand, BaseCommandResponse<bool>>
    {
        private readonly ISurveyStepContext _stepContext;
        public SurveyProgressModifierCommandHandler(ISurveyStepContext stepContext)
        {
            _stepContext = stepContext;
        }

        public async Task<BaseCommandResponse<bool>> Handle(SurveyProgressModifierCommand request, CancellationToken cancellationToken)
        {
            // The step number selects the work inside ISurveyStepContext. An exception thrown
            // there propagates out of Handle, so the fixed true result is returned only after the
            // step has finished without throwing.
            await _stepContext.ExecuteAsync(request.CurrentStep, request.Model, request.Data, cancellationToken);
            return BaseCommandResponse<bool>.Success(true, "عملیات با موفقیت انجام شد");
        }

    }
}
