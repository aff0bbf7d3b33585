/*
 * Builds the survey result chart model asynchronously; it takes only a cancellation token and no
 * survey input.
 */
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;

namespace RENNOTIA.Valtelix.Application.Contracts.IApplicationService.CustomerClub.Survey;

public interface ISurveyResultChartService
{
    Task<SurveyResultChartModelDto> BuildSurveyResultChartAsync(CancellationToken cancellationToken);
}
