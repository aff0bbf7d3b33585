/*
 * Fetches the questions of one survey through the current unit of work. Unlike the database-named
 * query, the caller cannot choose the database here, so GetQuestions always runs on whatever
 * GetUnitOfWork returns.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;


namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;


public class GetSurveyQuestionsQuery : IRequest<BaseCommandResponse<IEnumerable<QuestionDto>>>
{
    public int SurveyId { get; set; }
}

#region Handler
internal sealed class GetSurveyQuestionsQueryHandler : IRequestHandler<GetSurveyQuestionsQuery, BaseCommandResponse<IEnumerable<QuestionDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
 
  



    public GetSurveyQuestionsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
 
    }

    public async Task<BaseCommandResponse<IEnumerable<QuestionDto>>> Handle(GetSurveyQuestionsQuery request, CancellationToken cancellationToken)
    {

        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The repository's question DTOs are returned as they come, with no mapping or filtering
        // here.
        var repoModel = await unitOfWork.SurveyInfoRepository.GetQuestions(request.SurveyId);
        return BaseCommandResponse<IEnumerable<QuestionDto>>.Success(repoModel);
    }
}
#endregion
