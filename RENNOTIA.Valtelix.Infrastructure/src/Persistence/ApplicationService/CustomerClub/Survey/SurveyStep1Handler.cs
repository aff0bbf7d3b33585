/*
 * Runs for wizard step 1 when the incoming step is 1. It reloads the selected questions by Id
 * through a query, then puts them and the incoming survey onto the shared model.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.Questions.Queries;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.CustomerClub.Survey;

public class SurveyStep1Handler(IMediator mediator) : ISurveyStepHandler
{
    private readonly IMediator _mediator = mediator;


    public short StepNumber
    {
        get { return 1; }
    }

    public async Task HandleAsync(SurveyModifyDto model, SurveyModifyDto data, CancellationToken cancellationToken)
    {
        if (data.Step == 1)
        {
            // A null or empty selection skips both the query and the survey copy, so the model
            // keeps its earlier state.
            if (data.SelectedSurveyQuestion?.Count > 0)
            {
                var questions = await _mediator.Send(new GetQuestionsByIdsQuery
                {
                    Ids = data.SelectedSurveyQuestion.Select(x => x.Id).ToList()
                }, cancellationToken);

                model.SelectedSurveyQuestion = questions.Data;
                model.Survey = data.Survey;
            }
        }
    }
}
