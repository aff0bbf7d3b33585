/*
 * Handles wizard step 3 in two directions. When the incoming step is 2, it initialises step-3
 * data, links and enriches the incoming conditions, and copies template, trigger and message
 * settings onto the model. When the incoming step is 3, those same settings flow back from the
 * model into the incoming setting before it replaces the model's setting.
 */
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.SurveyInfos.Queries;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.CustomerClub.Survey;

public class SurveyStep3Handler(IMediator mediator, ISurveyInitDataService initDataService)
    : ISurveyStepHandler
{
    private readonly IMediator _mediator = mediator;
    private readonly ISurveyInitDataService _initDataService = initDataService;

    public short StepNumber
    {
        get { return 3; }
    }

    public async Task HandleAsync(SurveyModifyDto model, SurveyModifyDto data, CancellationToken cancellationToken)
    {
        if (data.Step == 2)
        {
            // This runs before the survey Id is read below, so that Id comes from the model's
            // conditions as they stand after initialisation.
            await _initDataService.InitDataAsync(3, model, cancellationToken);
            if (data.SelectedSurveyConditions?.Count > 0)
            {
                // The survey Id comes from the model's first condition, or 0 when it has none.
                // With conditions stored for survey 12, every incoming condition gets SurveyInfoId
                // 12.
                var surveyInfoId = model.SelectedSurveyConditions?.FirstOrDefault()?.SurveyInfoId ?? 0;
                data.SelectedSurveyConditions.ForEach(x => { x.SurveyInfoId = surveyInfoId; });
                //فیلد دینامیک
                var confList = (await _mediator.Send(new GetSurveyConditionConfigQuery
                {
                    FilterCategory = "Filter"
                }, cancellationToken)).Data;
                foreach (var item in data.SelectedSurveyConditions)
                {
                    // Ids are compared as strings, so matching does not depend on the two
                    // properties' types. More than one matching config makes SingleOrDefault throw
                    // InvalidOperationException. A condition with no match keeps its own FieldName
                    // and FieldType.
                    var config = confList.SingleOrDefault(x => x.ConditionId.ToString() == item.FieldNameId.ToString());
                    if (config != null)
                    {
                        item.FieldName = config.FieldName;
                        item.FieldType = config.FieldType;
                    }
                }

                // The settings copied below are only applied when conditions were submitted; an
                // empty list leaves the model's settings untouched.
                model.SelectedSurveyConditions = data.SelectedSurveyConditions.Adapt<List<SurveyConditionsDto>>();
                model.SurveySetting.TemplateCode = data.SurveySetting.TemplateCode;
                model.SurveySetting.TemplateText = data.SurveySetting.TemplateText;
                model.SurveySetting.WelcomeTemplateCode = data.SurveySetting.WelcomeTemplateCode;
                model.SurveySetting.WelcomeTemplateText = data.SurveySetting.WelcomeTemplateText;
                model.SurveySetting.GoodbyeTemplateCode = data.SurveySetting.GoodbyeTemplateCode;
                model.SurveySetting.GoodbyeTemplateText = data.SurveySetting.GoodbyeTemplateText;
                model.SurveySetting.TriggerId = data.SurveySetting.TriggerId;
                model.SurveySetting.HasWelcomeMessage = data.SurveySetting.HasWelcomeMessage;
                model.SurveySetting.HasGoodbyeMessage = data.SurveySetting.HasGoodbyeMessage;
                model.SurveySetting.UserTaskCode = data.SurveySetting.UserTaskCode;
            }
        }
        else if (data.Step == 3)
        {
            data.SurveySetting.HasWelcomeMessage = model.SurveySetting.HasWelcomeMessage;
            data.SurveySetting.HasGoodbyeMessage = model.SurveySetting.HasGoodbyeMessage;
            data.SurveySetting.TemplateCode = model.SurveySetting.TemplateCode;
            data.SurveySetting.TemplateText = model.SurveySetting.TemplateText;
            data.SurveySetting.WelcomeTemplateCode = model.SurveySetting.WelcomeTemplateCode;
            data.SurveySetting.WelcomeTemplateText = model.SurveySetting.WelcomeTemplateText;
            data.SurveySetting.GoodbyeTemplateCode = model.SurveySetting.GoodbyeTemplateCode;
            data.SurveySetting.GoodbyeTemplateText = model.SurveySetting.GoodbyeTemplateText;
            data.SurveySetting.TriggerId = model.SurveySetting.TriggerId;
            data.SurveySetting.UserTaskCode = model.SurveySetting.UserTaskCode;
            model.SurveySetting = data.SurveySetting.Adapt<SurveySettingDto>();
        }
    }
}
