/*
 * Prepares the survey model for step 2, based on the step recorded in the incoming data. Coming
 * from step 1, it calls the init-data service for step 2 and then carries the five basic survey
 * fields from data into model. Coming from step 3, it merges the two setting objects and stores
 * the result in model. Any other step leaves both objects unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using System.Threading;
using System.Threading.Tasks;


namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.CustomerClub.Survey
{
    public class SurveyStep2Handler : ISurveyStepHandler
    {
        private ISurveyInitDataService _initDataService;
        private readonly IMediator _mediator;
        public SurveyStep2Handler(IMediator mediator,
            ISurveyInitDataService initDataService)
        {
            _initDataService = initDataService;
            _mediator = mediator;
        }
        public short StepNumber => 2;

        public async Task HandleAsync(SurveyModifyDto model, SurveyModifyDto data, CancellationToken cancellationToken)
        {
            // Branches on data.Step rather than on StepNumber, so the same handler covers entering
            // step 2 from either side.
            switch (data.Step)
            {
                case 1:

                    // The five copies run after this call, so model ends up with data's values for
                    // them whatever the init call set.
                    await _initDataService.InitDataAsync(2, model, cancellationToken);
                    model.Survey.StartDateLocal = data.Survey.StartDateLocal;
                    model.Survey.EndDateLocal = data.Survey.EndDateLocal;
                    model.Survey.IsActive = data.Survey.IsActive;
                    model.Survey.Description = data.Survey.Description;
                    model.Survey.SurveyName = data.Survey.SurveyName;
                    break;
                    case 3:
                    // Case 3 writes into the caller's data.SurveySetting. The ten listed fields
                    // take model's values, and every other field keeps data's value.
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
                    // Adapt builds a new SurveySettingDto from the merged data settings. Model
                    // then holds model's values for the listed fields and data's values for the
                    // rest.
                    model.SurveySetting = Mapster.TypeAdapter.Adapt<SurveySettingDto>(data.SurveySetting);
                    
                    break;
            }
        }
    }
}
