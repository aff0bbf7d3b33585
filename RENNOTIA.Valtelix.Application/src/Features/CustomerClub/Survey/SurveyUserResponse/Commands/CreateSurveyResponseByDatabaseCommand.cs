/*
 * Turns a submitted survey response DTO into a SurveyResponse aggregate and stores it in either
 * the default database or one picked by name. The handler chooses a unit of work and builds the
 * header from the DTO's user, survey, timing, invoice serial and fiscal year fields. It adds one
 * detail per answer, inserts the aggregate and then calls SaveChanges, returning the repository's
 * int result as a success.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyResponseAggregate;

namespace RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyUserResponse.Commands;

public class CreateSurveyResponseByDatabaseCommand : IRequest<BaseCommandResponse<int>>
{
    public SurveyResponseDto Data { get; set; }
    public string DatabaseName { get; set; }
}

internal sealed class CreateSurveyResponseByDatabaseCommandHandler(IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<CreateSurveyResponseByDatabaseCommand, BaseCommandResponse<int>>
{
    public async Task<BaseCommandResponse<int>> Handle(CreateSurveyResponseByDatabaseCommand request,
        CancellationToken cancellationToken)
    {
        // A null or empty DatabaseName falls back to the current unit of work; any other value
        // opens one for that database.
        var unitOfWork = string.IsNullOrEmpty(request.DatabaseName) ?
            unitOfWorkContext.GetUnitOfWork() : unitOfWorkContext.Create(request.DatabaseName);
        var details = new SurveyResponse(request.Data.UserCode, request.Data.Code_Tarafh, request.Data.SurveyInfoId,
            request.Data.AnswerDateStart, request.Data.AnswerDateEnd, request.Data.ElapsedTimeSecond,
            request.Data.SerialFactor, request.Data.FiscalYear);
        foreach (var surveyResponseDetail in request.Data.Response_Detail)
        {
            details.AddDetail(surveyResponseDetail.QuestionId, surveyResponseDetail.QuestionOptionsId,
                surveyResponseDetail.RatingValue, surveyResponseDetail.ResponseText);
        }

        var response = await unitOfWork.SurveyResponseRepository.InsertAsync(details);

        unitOfWork.SaveChanges();

        return BaseCommandResponse<int>.Success(response);
    }
}
