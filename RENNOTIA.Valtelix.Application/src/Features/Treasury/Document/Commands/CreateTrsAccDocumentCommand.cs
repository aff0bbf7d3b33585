/*
 * Turns a treasury document into an accounting voucher. The handler first asks
 * CalculateTrsAccArticlesQuery for the voucher articles. It then either rewrites the voucher the
 * document already points to through UpdateDocumentCommand, or creates a new one through
 * CreateDocumentCommand, and returns that command's response. Either way, the voucher summary is
 * the document summary followed by a translated suffix.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Features.Accounting.Core.Document;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.DocumentAggregate;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;

/// <summary>
/// Document must be a populated treasury entity; its Serial, FiscalYear, Date, Summary and
/// AccDocumentNumber drive the voucher.
/// </summary>
public class CreateTrsAccDocumentCommand : IRequest<BaseCommandResponse<long>>
{
    public TreasuryDocument Document { get; set; } = default!;
    public SystemModule IssuerSystem { get; set; }
}

internal sealed class CreateTrsAccDocumentCommandHandler
    : IRequestHandler<CreateTrsAccDocumentCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IMediator _mediator;

    public CreateTrsAccDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate, IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _mediator = mediator;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateTrsAccDocumentCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var accArticlesBaseResponse = await _mediator.Send(new CalculateTrsAccArticlesQuery
        {
            Document = request.Document,
            IssuerSystem = SystemModule.Trs
        }, cancellationToken);

        var accArticles = accArticlesBaseResponse.Data;

        // A non-null AccDocumentNumber means a voucher already exists for this document, so it is
        // updated in place rather than a second one being created.
        if (request.Document.AccDocumentNumber is not null)
        {
            // The existing voucher header is read only to copy its ReferenceCode and DailyCode
            // into the update, so both stay unchanged.
            var accDocument = await unitOfWork.DocumentRepository.GetHeaderAsync(request.Document.FiscalYear,
                request.Document.AccDocumentNumber.Value, false);
            // The treasury document's link to the voucher is set to null before the update is
            // sent, and this handler does not set it back.
            await unitOfWork.TreasuryDocumentRepository.UpdateAccDocumentNumberAsync(request.Document.Serial, null);
            UpdateDocumentCommand command;
            return await _mediator.Send(command = new UpdateDocumentCommand
            {
                RequesterSystem = SystemModule.Trs,
                Items = accArticles,
                Summary = request.Document.Summary + " " + _translate.IssuedFromPaymentReceiptSystem,
                Date = request.Document.Date,
                Number = request.Document.AccDocumentNumber ?? 0L,
                FiscalYear = request.Document.FiscalYear,
                CurrentNumber = request.Document.AccDocumentNumber.Value,
                CurrentState = DocumentState.Temp,
                ReferenceCode = accDocument.ReferenceCode,
                DailyCode = accDocument.DailyCode,
            },cancellationToken);
        }

        // With no existing voucher, WithNextNumbersAsync is awaited first and the command it
        // returns is what gets sent, so creation goes out only after that step completes.
        return await _mediator.Send(await new CreateDocumentCommand()
        {
            IssuerSystem = SystemModule.Trs,
            Summary = request.Document.Summary + " " + _translate.IssuedFromPaymentReceiptSystem,
            Date = request.Document.Date,
            Items = accArticles,
            FiscalYear = request.Document.FiscalYear
        }.WithNextNumbersAsync(_mediator, cancellationToken),cancellationToken);
    }
}
