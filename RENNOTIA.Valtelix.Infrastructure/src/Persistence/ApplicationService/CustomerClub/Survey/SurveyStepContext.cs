/*
 * Routes each wizard step to the handler whose StepNumber matches. All injected handlers are
 * indexed once when the context is built.
 */
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.ApplicationService.CustomerClub.Survey;

public class SurveyStepContext(IEnumerable<ISurveyStepHandler> handlers) : ISurveyStepContext
{
    /// <summary>
    /// ToDictionary throws ArgumentException if two handlers report the same step number, so
    /// construction fails.
    /// </summary>
    private readonly Dictionary<short, ISurveyStepHandler> _handlers =
        handlers.ToDictionary(h => h.StepNumber, h => h);

    public async Task ExecuteAsync(short step, SurveyModifyDto model, SurveyModifyDto data,
        CancellationToken cancellationToken)
    {
        // An unregistered step throws InvalidOperationException instead of being skipped.
        if (!_handlers.TryGetValue(step, out var handler))
        {
            throw new InvalidOperationException($"برای {step} هیچ مدیریتی انجام نشده است");
        }

        await handler.HandleAsync(model, data, cancellationToken);
    }
}
