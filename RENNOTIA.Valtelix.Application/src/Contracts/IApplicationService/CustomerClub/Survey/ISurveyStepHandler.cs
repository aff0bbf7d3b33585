/*
 * A handler tied to one survey step through StepNumber; HandleAsync takes the same model and data
 * pair as the step context.
 */
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.Contracts.IApplicationService.CustomerClub.Survey;

public interface ISurveyStepHandler
{
    short StepNumber { get; }

    Task HandleAsync(
        SurveyModifyDto model,
        SurveyModifyDto data,
        CancellationToken cancellationToken);
}
