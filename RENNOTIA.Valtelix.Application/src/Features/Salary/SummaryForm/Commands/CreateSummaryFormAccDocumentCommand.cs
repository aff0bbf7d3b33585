using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;

/// <summary>
/// Command to create accounting document for a summary form.
/// </summary>
public class CreateSummaryFormAccDocumentCommand : IRequest<BaseCommandResponse<long>>
{
    public long Code { get; set; }
    /// <summary>
    /// Asks for an aggregated document instead of the default one.
    /// </summary>
    public bool IsAggregate { get; set; }
}
