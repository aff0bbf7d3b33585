using MapsterMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Document;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Payment;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.Enums.Treasury;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Payment.Command;

/// <summary>
/// Handles CreatePaymentCommand: one payment treasury document, one line per request item.
/// </summary>
internal sealed class CreatePaymentCommandHandler : IRequestHandler<CreatePaymentCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;

    public CreatePaymentCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
    }

    /// <summary>
    /// Turns every payment item into a treasury document line and sends one new treasury document;
    /// its serial is the response's data.
    /// </summary>
    public async Task<BaseCommandResponse<long>> Handle(CreatePaymentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var trsItems = new List<TreasuryDocumentItemCommandDto>();

        var correspondentDetailAccountGroup = await UpdatePaymentCommandHandler.GetCorrespondentDetailAccountGroupAsync(unitOfWork, request.Items);

        // Item kinds are checked in order, and a later block overwrites from and to, so an item
        // carrying more than one kind ends up described by the last one set.
        foreach (var item in request.Items)
            trsItems.Add(await UpdatePaymentCommandHandler.BuildItemAsync(unitOfWork, item, correspondentDetailAccountGroup, []));

        // The document is issued by the treasury system; a number left empty is given by the document command.
        var command = new CreateTrsDocumentCommand()
        {
            Summary = request.Summary,
            Date = request.Date,
            Items = trsItems,
            IssuerSystem = SystemModule.Treasury,
            Number = request.Number,
        };
        return await _mediator.Send(command, cancellationToken);
    }
}
