/*
 * Fills a survey edit model with initial data for a given step, asynchronously with cancellation.
 */
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;

namespace RENNOTIA.Valtelix.Application.Contracts.IApplicationService.CustomerClub.Survey;

public interface ISurveyInitDataService
{
    Task InitDataAsync(short step,
    SurveyModifyDto model,
    CancellationToken cancellationToken);
}
