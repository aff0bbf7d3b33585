/*
 * Rebuilds a SurveyResponse aggregate from the DTO in Data, adding one detail per Response_Detail
 * entry. It passes the whole aggregate to the repository's UpdateAsync and returns that call's
 * bool as Data of a success response.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyResponseAggregate;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyUserResponse.Commands;

public class UpdateSurveyResponseCommand : IRequest<BaseCommandResponse<bool>>
{
    public SurveyResponseDto Data { get; set; }
}

internal sealed class UpdateSurveyResponseCommandHandler(IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<UpdateSurveyResponseCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(UpdateSurveyResponseCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // Only these eight fields of Data reach the constructor. A null Data throws here, before
        // any repository call.
        var details = new SurveyResponse(request.Data.UserCode, request.Data.Code_Tarafh, request.Data.SurveyInfoId,
            request.Data.AnswerDateStart, request.Data.AnswerDateEnd, request.Data.ElapsedTimeSecond,
            request.Data.SerialFactor, request.Data.FiscalYear);
        // A null Response_Detail throws before anything is saved. An empty list updates a response
        // that has no details.
        foreach (var surveyResponseDetail in request.Data.Response_Detail)
        {
            details.AddDetail(surveyResponseDetail.QuestionId, surveyResponseDetail.QuestionOptionsId,
                surveyResponseDetail.RatingValue, surveyResponseDetail.ResponseText);
        }

        // Header and details go to UpdateAsync together in one call.
        var response = await unitOfWork.SurveyResponseRepository.UpdateAsync(details);

        // The repository's bool is passed on unchanged, so a false from UpdateAsync still comes
        // back as a success response.
        return BaseCommandResponse<bool>.Success(response);
    }
}
