/*
 * Declares the readonly unit-of-work context and mediator fields of the partial handler that
 * answers DeleteSummaryFormAccDocumentCommand with a boolean response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.SummaryForm;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;

internal sealed partial class DeleteSummaryFormAccDocumentCommandHandler : IRequestHandler<DeleteSummaryFormAccDocumentCommand, BaseCommandResponse<bool>>
{
    #region Constructors & Headers
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    /// <summary>
    /// IMediator lets the handler send other requests, such as those in the imported accounting
    /// document commands namespace.
    /// </summary>
    private readonly IMediator _mediator;
    #endregion
}
