/*
 * Returns the questions of one survey from the default database: the handler takes the current
 * unit of work, passes SurveyId to the survey repository's GetQuestions and wraps the list in a
 * success response.
 */
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.Common;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Notification;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Club.Clubs.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;

public class GetSurveyQuestionsQuery : IRequest<BaseCommandResponse<IEnumerable<QuestionDto>>>
{
    public int SurveyId { get; set; }
}

internal sealed class GetSurveyQuestionsQueryHandler : IRequestHandler<GetSurveyQuestionsQuery, BaseCommandResponse<IEnumerable<QuestionDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    public GetSurveyQuestionsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<IEnumerable<QuestionDto>>> Handle(GetSurveyQuestionsQuery request, CancellationToken cancellationToken)
    {
        var _uow = _unitOfWorkContext.GetUnitOfWork();
        // There is no check that the survey exists; whatever GetQuestions returns for SurveyId is
        // returned. A database name can be chosen only through GetSurveyQuestionsByDatabaseQuery.
        var result = await _uow.SurveyInfoRepository.GetQuestions(request.SurveyId);
        return BaseCommandResponse<IEnumerable<QuestionDto>>.Success(result, MessageText: "عملیات با موفقیت انجام شد");
    }
}
