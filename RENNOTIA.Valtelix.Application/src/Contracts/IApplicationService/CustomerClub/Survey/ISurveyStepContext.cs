/*
 * Runs the work for one numbered survey step, given two SurveyModifyDto values, model and data,
 * and a cancellation token.
 */
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.Application.Contracts.IApplicationService.CustomerClub.Survey;

public interface ISurveyStepContext
{
    Task ExecuteAsync(short step,
        SurveyModifyDto model,
        SurveyModifyDto data,
        CancellationToken cancellationToken);
}
