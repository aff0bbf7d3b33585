/*
 * Handles the save step of the survey wizard, registered as step 4 but acting only when the
 * incoming step is 3. It builds one SurveyInfoDto from the accumulated model (dates, flags,
 * conditions, question links and settings), then sends a create or update command. The incoming
 * data object is read only for its step value.
 */
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Commands;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.CustomerClub.Survey;

public class SurveySaveStepHandler(IMediator mediator) : ISurveyStepHandler
{
    private readonly IMediator _mediator = mediator;


    /// <summary>
    /// The key under which SurveyStepContext finds this handler.
    /// </summary>
    public short StepNumber
    {
        get { return 4; }
    }

    /// <summary>
    /// Every other incoming step value leaves the model unchanged and sends no command.
    /// </summary>
    public async Task HandleAsync(SurveyModifyDto model, SurveyModifyDto data, CancellationToken cancellationToken)
    {
        if (data.Step == 3)
        {
            // Local date strings are converted with GetSystemDate, and the current time is used
            // when it yields null. Each selected question becomes a link holding its Id and the
            // survey Id, which is still 0 for a survey being created.
            var surveyInfo = new SurveyInfoDto()
            {
                StartDate = DateExtensions.GetSystemDate(model.Survey.StartDateLocal) ?? DateTime.Now,
                EndDate = DateExtensions.GetSystemDate(model.Survey.EndDateLocal) ?? DateTime.Now,
                IsActive = model.Survey.IsActive,
                Description = model.Survey.Description,
                Id = model.Survey.Id,
                SurveyName = model.Survey.SurveyName,
                Conditions = model.SelectedSurveyConditions.Adapt<List<SurveyConditionsDto>>(),
                Questions = model.SelectedSurveyQuestion.Select(x => new SurveyQuestionDto
                {
                    QuestionId = x.Id,
                    SurveyInfoId = model.Survey.Id
                }).ToList(),
                Settings = model.SurveySetting.Adapt<SurveySettingDto>()
            };
            // An Id of 0 marks a survey not yet stored, so it is created, and its new Id and task
            // code go on the model; any other Id updates the existing survey.
            if (surveyInfo.Id == 0)
            {
                // The Id returned in the create response replaces 0 on the model, so later steps
                // work on the stored survey.
                model.Survey.Id = (await _mediator.Send(new CreateSurveyInfoCommand { Data = surveyInfo }, cancellationToken)).Data;
                model.SurveySetting.UserTaskCode = surveyInfo.Settings.UserTaskCode;
            }
            else
            {
                await _mediator.Send(new UpdateSurveyInfoCommand { Data = surveyInfo }, cancellationToken);
            }
        }
    }
}
