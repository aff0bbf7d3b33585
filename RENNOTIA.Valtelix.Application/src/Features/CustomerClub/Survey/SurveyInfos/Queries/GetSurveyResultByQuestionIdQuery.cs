/*
 * Returns the result of one survey question, optionally limited to one survey and a date range.
 * The handler converts the start and end date strings with GetSystemDate. It then passes the
 * survey Id, question Id and both dates to the repository's GetSurveyResult.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;
using DateTime = System.DateTime;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;

public class GetSurveyResultByQuestionIdQuery : IRequest<BaseCommandResponse<SurveyResponseModelDto>>
{
    /// <summary>
    /// Nullable, and passed to the repository unchanged.
    /// </summary>
    public int? SurveyInfoId { get; set; }
    public int QuestionId { get; set; }
    public string? StartDate { get; set; }
    public string? EndDate { get; set; }

}

internal sealed class GetSurveyResultByQuestionIdHandler : IRequestHandler<GetSurveyResultByQuestionIdQuery, BaseCommandResponse<SurveyResponseModelDto>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    public GetSurveyResultByQuestionIdHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<SurveyResponseModelDto>> Handle(GetSurveyResultByQuestionIdQuery request, CancellationToken cancellationToken)
    {
        // Dates arrive as strings and are turned into DateTime? here, so the repository only ever
        // sees converted values.
        DateTime? startDate = request.StartDate.GetSystemDate();
        DateTime? endDate = request.EndDate.GetSystemDate();
        var _uow = _unitOfWorkContext.GetUnitOfWork();
        var result = await _uow.SurveyInfoRepository.GetSurveyResult(request.SurveyInfoId,
            request.QuestionId,
            startDate,
            endDate);
        return BaseCommandResponse<SurveyResponseModelDto>.Success(result, MessageText: "عملیات با موفقیت انجام شد");
    }
}
