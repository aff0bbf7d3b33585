/*
 * Replaces the articles of a stored accounting document with the request's installments. The
 * document is read through GetDocumentQuery and written back through UpdateDocumentCommand with
 * its header copied field by field, and the update's message is returned.
 */
using FluentValidation;
using Mapster;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

#region Command
#endregion

#region Handler

/// <summary>
/// The installments become the document's articles: the stored document is read and saved again,
/// header unchanged, through UpdateDocumentCommand, so the document's own checks run on them.
/// </summary>
internal sealed class UpdateInstallmentDocumentCommandHandler : IRequestHandler<UpdateInstallmentDocumentCommand, BaseCommandResponse<bool>>
{
    /// <summary>
    /// The mediator is the handler's only dependency, and both the read and the write go through
    /// it.
    /// </summary>
    private readonly IMediator _mediator;

    public UpdateInstallmentDocumentCommandHandler(IMediator mediator)
    {
        _mediator = mediator;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateInstallmentDocumentCommand request, CancellationToken cancellationToken)
    {
        // A missing document throws with a message that names the requested number. This text is
        // formatted directly and is not passed through a translator.
        var document = (await _mediator.Send(new Queries.GetDocumentQuery { Number = request.Number, FiscalYear = request.FiscalYear }, cancellationToken)).Data
            ?? throw new ApplicationException(string.Format("سند حسابداری شماره {0} یافت نشد", request.Number));

        // Number and CurrentNumber are both the stored number, so the document keeps its number.
        // RequesterSystem is taken from the stored IssuerSystem, and Items is the installment list
        // in full, so articles not in it are dropped.
        var result = await _mediator.Send(new UpdateDocumentCommand
        {
            CurrentNumber = document.Number,
            CurrentState = document.State,
            RequesterSystem = document.IssuerSystem,
            Number = document.Number,
            FiscalYear = document.FiscalYear,
            DailyCode = document.DailyCode,
            ReferenceCode = document.ReferenceCode,
            Date = document.Date,
            DateLocal = document.DateLocal,
            Summary = document.Summary,
            Type = document.Type,
            IssuerUsername = document.IssuerUsername,
            BranchCode = document.BranchCode,
            Items = request.Installments
        }, cancellationToken);

        // Data is always true once the update returns. Only the update's Message is passed on, and
        // its Data is not read.
        return new BaseCommandResponse<bool> { Data = true, Message = result.Message };
    }
}

#endregion
