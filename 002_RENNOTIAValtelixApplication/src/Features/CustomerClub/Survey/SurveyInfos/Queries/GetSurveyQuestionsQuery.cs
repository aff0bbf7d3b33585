using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.Common;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;

/// <summary>
/// Same lookup as GetSurveyQuestionsByDatabaseQuery, but always against the current unit of work.
/// </summary>
public class GetSurveyQuestionsQuery : IRequest<BaseCommandResponse<IEnumerable<QuestionDto>>>
{
    public int SurveyId { get; set; }
}
