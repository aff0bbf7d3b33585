/*
 * Returns the survey result for one question, optionally narrowed to one survey, within a date
 * range. The handler converts both date strings with the GetSystemDate extension from Utils. It
 * passes them with the ids to the repository's GetSurveyResult and returns the resulting model as
 * a success response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;


public class GetSurveyResultByQuestionIdQuery : IRequest<BaseCommandResponse<SurveyResponseModelDto>>
{
    /// <summary>
    /// Nullable, and passed to the repository as is, null included.
    /// </summary>
    public int? SurveyInfoId { get; set; }
    public int QuestionId { get; set; }
    public string StartDate { get; set; }
    public string EndDate { get; set; }
}

#region Handler
internal sealed class GetSurveyResultByQuestionIdHandler : IRequestHandler<GetSurveyResultByQuestionIdQuery, BaseCommandResponse<SurveyResponseModelDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
 
  



    public GetSurveyResultByQuestionIdHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
 
    }

    public async Task<BaseCommandResponse<SurveyResponseModelDto>> Handle(GetSurveyResultByQuestionIdQuery request, CancellationToken cancellationToken)
    {

        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Both dates are converted before the call, so the repository receives system dates
        // instead of the caller's strings.
        var repoModel = await unitOfWork.SurveyInfoRepository.GetSurveyResult(request.SurveyInfoId, request.QuestionId, request.StartDate.GetSystemDate(), request.EndDate.GetSystemDate());
        return BaseCommandResponse<SurveyResponseModelDto>.Success(repoModel);
    }
}
#endregion
