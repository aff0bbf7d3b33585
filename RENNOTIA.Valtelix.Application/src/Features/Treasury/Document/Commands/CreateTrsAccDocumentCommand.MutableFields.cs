/*
 * Builds or rebuilds the accounting voucher that mirrors a treasury document. The handler first
 * asks CalculateTrsAccArticlesQuery for the voucher articles. It then updates the voucher already
 * linked through AccDocumentNumber, or creates a new one, by sending the matching accounting
 * command through the mediator. That command's response is returned unchanged, so Data carries
 * whatever long it produces.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document.Validation;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Features.Accounting.Core.Document;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.DocumentAggregate;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;

/// <summary>
/// Request carrying the treasury document whose voucher is to be issued; callers set IssuerSystem,
/// but the articles query below is always sent with Treasury.
/// </summary>
public class CreateTrsAccDocumentCommand : IRequest<BaseCommandResponse<long>>
{
    public TreasuryDocument Document { get; set; }

    public SystemModule IssuerSystem { get; set; }
}

internal sealed class CreateTrsAccDocumentCommandHandler : IRequestHandler<CreateTrsAccDocumentCommand, BaseCommandResponse<long>>
{
    private IUnitOfWorkContext _unitOfWorkContext;

    private ITranslate _translate;

    private IMediator _mediator;

    public CreateTrsAccDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _mediator = mediator;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateTrsAccDocumentCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        CalculateTrsAccArticlesQuery query = new CalculateTrsAccArticlesQuery
        {
            Document = request.Document,
            IssuerSystem = SystemModule.Treasury
        };
        // The same article list feeds both the update branch and the create branch.
        IEnumerable<DocumentItemParamDto> accArticles = (await _mediator.Send(query, cancellationToken)).Data;
        if (request.Document.AccDocumentNumber.HasValue)
        {
            // The existing voucher header is read only to copy its ReferenceCode and DailyCode
            // into the update, so those codes carry over to the rebuilt voucher.
            DocumentDto accDocument = await unitOfWork.DocumentRepository.GetHeaderAsync(request.Document.FiscalYear, request.Document.AccDocumentNumber.Value, false);
            // The treasury document's link to the voucher is cleared before the update is sent;
            // when the call comes from CreateTrsDocumentCommandHandler, that caller writes the
            // returned number back afterwards.
            await unitOfWork.TreasuryDocumentRepository.UpdateAccDocumentNumberAsync(request.Document.Serial, null);
            // The voucher keeps its number, since Number and CurrentNumber are both the linked
            // number, and returns to the Temp state. The summary is the document summary, a space,
            // then the translated IssuedFromPaymentReceiptSystem text, so "Rent" becomes "Rent "
            // followed by that text.
            UpdateDocumentCommand command2 = new UpdateDocumentCommand
            {
                RequesterSystem = SystemModule.Treasury,
                Items = accArticles,
                Summary = request.Document.Summary + " " + _translate.IssuedFromPaymentReceiptSystem,
                Date = request.Document.Date,
                Number = request.Document.AccDocumentNumber.GetValueOrDefault(),
                FiscalYear = request.Document.FiscalYear,
                CurrentNumber = request.Document.AccDocumentNumber.Value,
                CurrentState = DocumentState.Temp,
                ReferenceCode = accDocument.ReferenceCode,
                DailyCode = accDocument.DailyCode
            };
            return await _mediator.Send(command2, cancellationToken);
        }
        // With no linked voucher, a new one is created in the document's fiscal year with the same
        // summary rule, and the create command chooses its number.
        CreateDocumentCommand command = new CreateDocumentCommand
        {
            IssuerSystem = SystemModule.Treasury,
            Summary = request.Document.Summary + " " + _translate.IssuedFromPaymentReceiptSystem,
            Date = request.Document.Date,
            Items = accArticles,
            FiscalYear = request.Document.FiscalYear
        };
        return await _mediator.Send(command, cancellationToken);
    }
}
