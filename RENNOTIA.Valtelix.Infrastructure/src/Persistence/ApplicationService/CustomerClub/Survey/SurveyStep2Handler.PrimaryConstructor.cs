/*
 * Reconciles two survey DTOs when step 2 is handled, choosing what to do from the step number
 * carried in data. Coming from step 1, it fills model for step 2 through the init-data service,
 * then carries the survey's dates, active flag, description and name over from data. Coming from
 * step 3, it merges setting fields from model into data's settings and rebuilds model's settings
 * from the result.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Features.CommandQuery.CustomerClub.SurveyCQ;
using Mapster;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.CustomerClub.Survey;

public class SurveyStep2Handler(IMediator mediator, ISurveyInitDataService initDataService) : ISurveyStepHandler
{
    public short StepNumber => 2;

    private readonly IMediator _mediator = mediator;
    private readonly ISurveyInitDataService _initDataService = initDataService;

    public async Task HandleAsync(SurveyModifyDto model, SurveyModifyDto data, CancellationToken cancellationToken)
    {
        // Branches on the step that data reports, not on StepNumber; any other step matches no
        // case and leaves both objects unchanged.
        switch (data.Step)
        {
            case 1:
                // Must run before the copies below, otherwise anything it writes to model.Survey
                // would replace them.
                await _initDataService.InitDataAsync(2, model, cancellationToken);

                // تغییرات را در داده‌های مدل پشتیبان
                model.Survey.StartDateLocal = data.Survey.StartDateLocal;
                model.Survey.EndDateLocal = data.Survey.EndDateLocal;
                model.Survey.IsActive = data.Survey.IsActive;
                model.Survey.Description = data.Survey.Description;
                model.Survey.SurveyName = data.Survey.SurveyName;
                break;
            case 3:
                // تغییرات را در داده‌های مدل پشتیبان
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

                // بازسازی تنظیمات نظرسنجی بر اساس مدل پشتیبان
                model.SurveySetting = data.SurveySetting.Adapt<SurveySettingDto>();
                break;
        }
    }
}
