/*
 * Returns the questions of one survey, optionally from a named database instead of the default
 * one, by choosing a unit of work and calling GetQuestions on its survey repository.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.Common;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;
public class GetSurveyQuestionsByDatabaseQuery : IRequest<BaseCommandResponse<IEnumerable<QuestionDto>>>
{
    public int SurveyId { get; set; }
    /// <summary>
    /// Null or empty means the default database.
    /// </summary>
    public string? DatabaseName { get; set; }
}
internal sealed class GetSurveyQuestionsByDatabaseQueryHandler : IRequestHandler<GetSurveyQuestionsByDatabaseQuery, BaseCommandResponse<IEnumerable<QuestionDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    public GetSurveyQuestionsByDatabaseQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<IEnumerable<QuestionDto>>> Handle(GetSurveyQuestionsByDatabaseQuery request, CancellationToken cancellationToken)
    {
        // A non-empty name goes to Create with true. An empty or null name falls back to
        // GetUnitOfWork, the same source GetSurveyQuestionsQuery uses.
        var unitOfWork = string.IsNullOrEmpty(request.DatabaseName) ? _unitOfWorkContext.GetUnitOfWork() : _unitOfWorkContext.Create(request.DatabaseName, true);
        var result = await unitOfWork.SurveyInfoRepository.GetQuestions(request.SurveyId);
        return BaseCommandResponse<IEnumerable<QuestionDto>>.Success(result, message: "عملیات با موفقیت انجام شد");
    }
}
