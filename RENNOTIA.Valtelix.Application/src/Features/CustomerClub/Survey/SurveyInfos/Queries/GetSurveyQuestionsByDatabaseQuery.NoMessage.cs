/*
 * Fetches the questions of one survey, optionally from a database named by the caller. The handler
 * picks the unit of work based on DatabaseName, calls GetQuestions with the survey id and returns
 * the question DTOs as a success response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;


namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;


public class GetSurveyQuestionsByDatabaseQuery : IRequest<BaseCommandResponse<IEnumerable<QuestionDto>>>
{
    public int SurveyId { get; set; }
    public string DatabaseName { get; set; }
}

#region Handler
internal sealed class GetSurveyQuestionsByDatabaseQueryHandler : IRequestHandler<GetSurveyQuestionsByDatabaseQuery, BaseCommandResponse<IEnumerable<QuestionDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
 
  



    public GetSurveyQuestionsByDatabaseQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
 
    }

    public async Task<BaseCommandResponse<IEnumerable<QuestionDto>>> Handle(GetSurveyQuestionsByDatabaseQuery request, CancellationToken cancellationToken)
    {

        // A null or empty DatabaseName uses the current unit of work. Any other value asks the
        // context to Create one for that database name, with the second argument set to true.
        var unitOfWork = string.IsNullOrEmpty(request.DatabaseName) ?
            _unitOfWorkContext.GetUnitOfWork()
            : _unitOfWorkContext.Create(request.DatabaseName, true);

        var repoModel = await unitOfWork.SurveyInfoRepository.GetQuestions(request.SurveyId);

        return BaseCommandResponse<IEnumerable<QuestionDto>>.Success(repoModel);
    }
}
#endregion
