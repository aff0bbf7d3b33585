/*
 * Handles an update of a note document along two paths chosen by CurrentState. A request in Note
 * state is rebuilt as a NoteDocument from its own fields and saved in place through the note
 * repository. Any other state becomes a delete-then-create: the current header is read, the
 * document is deleted, attachments flagged deleted are removed, a note is created from the request
 * data, and attachments are re-keyed if the number changed. The message from each mediator step is
 * collected and returned joined by "<br />".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.DTOs.General.Attachment;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Validators;
using RENNOTIA.Valtelix.Application.Features.General.Attachment.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting.DocumentAggregate;
using RENNOTIA.Valtelix.Domain.Entities.Accounting.NoteDocumentAggregate;
using RENNOTIA.Valtelix.Domain.Enums;
using RENNOTIA.Valtelix.Domain.ValueObjects;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

/// <summary>
/// Carries the new document fields inherited from NoteDocumentParamDto plus the number and state
/// the document has before the update; CurrentState picks the handler path.
/// </summary>
public class UpdateNoteDocumentCommand : NoteDocumentParamDto, IRequest<BaseCommandResponse<long>>
{
    public long CurrentNumber { get; set; }

    public DocumentState CurrentState { get; set; }

    /// <summary>
    /// Passed on to the delete step only.
    /// </summary>
    public SystemModule RequesterSystem { get; set; }
}

internal sealed class
    UpdateNoteDocumentCommandHandler : IRequestHandler<UpdateNoteDocumentCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public UpdateNoteDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator,
        ITranslate translate, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _translate = translate;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<long>> Handle(UpdateNoteDocumentCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // On this path no delete or create command is sent and no attachment is touched.
        if (request.CurrentState == DocumentState.Note)
        {
            var entity = new NoteDocument(
                request.FiscalYear,
                request.Number,
                request.DailyCode,
                request.ReferenceCode,
                request.Date.Date,
                request.Summary,
                null,
                request.CurrentNumber,
                request.Type.ToInt(-1)
            );

            // Debit and credit of each item are rounded to this many places, while currency debit
            // and credit are passed unrounded.
            var baseCurrencyTypeDecimalCount = _tokenHelper.LoginInfo.BaseCurrencyDecimalCount;
            request.Items?.ToList().ForEach(x =>
            {
                var account = new Account(x.Account.SubsidiaryCode, x.Account.DetailCode, x.Account.CostCenterCode,
                    x.Account.ProjectCode);
                var tracking = new Tracking(x.TrackingCode, x.TrackingDate);
                var currency = new Currency(x.CurrencyRate, x.CurrencyTypeCode);

                // Math.Round uses banker's rounding by default: with 2 places, 12.345 becomes
                // 12.34 and 12.355 becomes 12.36.
                entity.AddItem(index: x.Index, detailCode: x.Account?.DetailCode,
                    costCenterCode: x.Account?.CostCenterCode, projectCode: x.Account?.ProjectCode,
                    subsidiaryCode: x.Account?.SubsidiaryCode, summary: x.Summary,
                    credit: Math.Round(x.Credit.ToDecimal(), baseCurrencyTypeDecimalCount),
                    debit: Math.Round(x.Debit.ToDecimal(), baseCurrencyTypeDecimalCount),
                    trackingCode: x.TrackingCode, trackingDate: x.TrackingDate, currencyTypeCode: x.CurrencyTypeCode,
                    currencyDebit: x.CurrencyDebit.ToDecimal(), currencyCredit: x.CurrencyCredit.ToDecimal(),
                    code: x.Code);
            });
            await unitOfWork.NoteDocumentRepository.UpdateAsync(entity);
            return new()
            {
                Data = entity.Number,
                Message = string.Format(_translate.GetValue("سند یادداشت شماره {0} با موفقیت ویرایش شد"),
                    entity.Number)
            };
        }

        List<string> responseMessages = new();
        // Read before the delete is sent so the existing document's Type can be copied onto the
        // new note; the request's own Type is not used on this path.
        var currentDocument =
            await unitOfWork.DocumentRepository.GetHeaderAsync(request.FiscalYear, request.CurrentNumber);

        // The delete message becomes the first entry of the combined response message.
        var deleteResponse = await _mediator.Send(new DeleteDocumentCommand
            { Numbers = [request.CurrentNumber], RequesterSystem = request.RequesterSystem });
        responseMessages.Add(deleteResponse.Message);

        if (request.Attachments != null)
        {
            // Only attachments flagged IsDeleted that already have a positive Code are removed;
            // new ones with no Code are skipped.
            var deletedAttachments = request.Attachments
                .Where(x => x.IsDeleted && x.Code is > 0).ToList();

            foreach (var attachment in deletedAttachments)
                await _mediator.Send(new DeleteAttachmentCommand { Code = attachment.Code.Value });
        }

        // The note is created under request.Number, which may differ from CurrentNumber; its
        // returned Data is the number used for re-keying and for the response.
        var createResponse = await _mediator.Send(
            new CreateNoteDocumentCommand
            {
                Attachments = request.Attachments,
                Items = request.Items,
                Date = request.Date,
                Summary = request.Summary,
                Number = request.Number,
                ReferenceCode = request.ReferenceCode,
                DailyCode = request.DailyCode,
                FiscalYear = request.FiscalYear,
                Type = currentDocument.Type,
            }
        );
        responseMessages.Add(createResponse.Message);

        // Attachments are re-keyed only when the number changed. The key joins the created number
        // and fiscal year with a semicolon: Data 1520 and FiscalYear 2 give "1520;2". A null Code
        // is sent as 0 through GetValueOrDefault.
        if (request.CurrentNumber != request.Number && request.Attachments != null)
            foreach (var attachment in request.Attachments)
                await _mediator.Send(new UpdateAttachmentCommand
                {
                    Code = attachment.Code.GetValueOrDefault(), IsNote = false,
                    Key = $"{createResponse.Data};{request.FiscalYear}",
                    IssuerSystem = SystemModule.Accounting
                });

        // Example: delete message A and create message B give "A<br />B".
        return new()
        {
            Data = createResponse.Data,
            Message = responseMessages.Join("<br />")
        };
    }
}
