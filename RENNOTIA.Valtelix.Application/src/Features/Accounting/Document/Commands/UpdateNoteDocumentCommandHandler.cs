/*
 * Updates an accounting document in one of two ways, chosen by its current state. A document not
 * in the Note state is replaced: its header is read, DeleteDocumentCommand removes it along with
 * its attachments, and CreateNoteDocumentCommand builds a new one from the request. If the number
 * changed, the attachments are then re-keyed to the new number. A note document is instead rebuilt
 * in memory as a NoteDocument with rounded item amounts, saved through
 * NoteDocumentRepository.UpdateAsync, and its attachments synced by key. Both paths return the
 * resulting document number and a message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.General;
using RENNOTIA.Valtelix.Application.DTOs.General.Attachment;
using RENNOTIA.Valtelix.Application.Features.General.Attachment.Commands;
using RENNOTIA.Valtelix.Domain.Entities.Accounting.NoteDocumentAggregate;
using RENNOTIA.Valtelix.Domain.ValueObjects;
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

internal sealed class UpdateNoteDocumentCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    IMediator mediator,
    ITranslate translate,
    ITokenHelper tokenHelper)
    : IRequestHandler<UpdateNoteDocumentCommand, BaseCommandResponse<long>>
{
    #region Fields

    private readonly IUnitOfWorkContext _UnitOfWorkContext = unitOfWorkContext;
    private readonly IMediator _Mediator = mediator;
    private readonly ITranslate _Translate = translate;
    private readonly ITokenHelper _TokenHelper = tokenHelper;

    #endregion

    #region Methods

    public async Task<BaseCommandResponse<long>> Handle(UpdateNoteDocumentCommand request,
        CancellationToken cancellationToken)
    {
        // One unit of work from the context serves every repository call made directly in this
        // method, in both branches.
        var unitOfWork = _UnitOfWorkContext.GetUnitOfWork();

        if (request.CurrentState != Enums.Accounting.DocumentState.Note)
        {
            BaseCommandResponse<bool> deleteResponse = null;
            var responseMessages = new List<string>();

            // The header is read before the delete below, so the new document's Type is taken
            // while the old document still exists.
            var currentDocument =
                await unitOfWork.DocumentRepository.GetHeaderAsync(request.FiscalYear, request.CurrentNumber);

            // A null attachment list becomes empty, so the loops and the create command below work
            // on a list either way.
            var attachments = request.Attachments?.ToList() ?? [];
            // Stored bytes are loaded for each kept attachment (not deleted, positive Code, no
            // Data sent) before the delete, which runs with DeleteAttachment set, so that content
            // travels into the new document.
            if (request.Attachments != null)
                foreach (var attach in attachments)
                    if (attach.Data == null && attach.IsDeleted.Not() && attach.Code is > 0)
                        attach.Data = await unitOfWork.AttachmentRepository.GetDataAsync((long)attach.Code);

            // حذف سند قبلی
            deleteResponse = await _Mediator.Send(new DeleteDocumentCommand
            {
                Numbers = [request.CurrentNumber],
                FiscalYear = request.FiscalYear,
                RequesterSystem = request.RequesterSystem,
                DeleteAttachment = true
            });
            responseMessages.Add(deleteResponse.Message);

            //ایجاد سند جدید
            var createResponse = await _Mediator.Send(new CreateNoteDocumentCommand
            {
                Attachments = attachments,
                Items = request.Items,
                Date = request.Date,
                Summary = request.Summary,
                Number = request.Number,
                ReferenceCode = request.ReferenceCode,
                DailyCode = request.DailyCode,
                FiscalYear = request.FiscalYear,
                Type = currentDocument.Type
            });
            responseMessages.Add(createResponse.Message);

            // Attachments are re-pointed only when the number changes: each gets the key
            // "newNumber;fiscalYear" and IsNote false, e.g. new number 105 in fiscal year 3 gives
            // "105;3". An attachment with no Code is sent as Code 0.
            if (request.CurrentNumber != request.Number && attachments.Any())
                foreach (var attach in attachments)
                    await _Mediator.Send(new UpdateAttachmentCommand
                    {
                        Code = attach.Code ?? 0,
                        IsNote = false,
                        Key = createResponse.Data + ";" + request.FiscalYear,
                        IssuerSystem = Domain.Enums.SystemModule.Accounting
                    });

            // Messages from delete and create are joined in that order by "<br />", e.g. "A" and
            // "B" give "A<br />B".
            return new BaseCommandResponse<long>
            {
                Data = createResponse.Data,
                Message = responseMessages.Join("<br />")
            };
        }

        // Note branch: the entity carries both the new Number and CurrentNumber, and Date.Date
        // drops the time of day.
        var entity = new NoteDocument(
            request.FiscalYear,
            request.Number,
            request.DailyCode,
            request.ReferenceCode,
            request.Date.Date,
            request.Summary,
            null,
            request.CurrentNumber,
            request.Type.ToInt(-1));

        // Debit and credit are rounded to the login's base currency decimal count, while currency
        // amounts pass unrounded. Math.Round on decimal rounds midpoints to even, so 12.345 with 2
        // decimals gives 12.34.
        var baseCurrencyTypeDecimalCount = _TokenHelper.LoginInfo.BaseCurrencyDecimalCount;

        // A null Items list adds no items; otherwise each item is added in list order with its own
        // Index and Code.
        request.Items?.ToList().ForEach(x =>
        {
            new Domain.ValueObjects.Account(
                x.Account.SubsidiaryCode,
                x.Account.DetailCode,
                x.Account.CostCenterCode,
                x.Account.ProjectCode);
            new Tracking(x.TrackingCode, x.TrackingDate);
            new Currency(x.CurrencyRate, x.CurrencyTypeCode);
            entity.AddItem(
                x.Index,
                x.Account?.DetailCode,
                x.Account?.CostCenterCode,
                x.Account?.ProjectCode,
                x.Account?.SubsidiaryCode,
                x.Summary,
                Math.Round(x.Credit.ToDecimal(), baseCurrencyTypeDecimalCount),
                Math.Round(x.Debit.ToDecimal(), baseCurrencyTypeDecimalCount),
                x.TrackingCode,
                x.TrackingDate,
                x.CurrencyTypeCode,
                x.CurrencyDebit.ToDecimal(),
                x.CurrencyCredit.ToDecimal(),
                x.Code);
        });

        // The entity is saved before attachments are synced under the key "Number;FiscalYear" with
        // IsNote true, the same key format GetDocumentQuery reads.
        await unitOfWork.NoteDocumentRepository.UpdateAsync(entity);

        await _Mediator.Send(new UpdateDocumentAttachmentCommand
        {
            Key = entity.Number + ";" + entity.FiscalYear,
            Attachments = request.Attachments,
            IsNote = true
        });

        // The success text is translated first, and then the number fills its {0} placeholder.
        return new BaseCommandResponse<long>
        {
            Data = entity.Number,
            Message = string.Format(_Translate.GetValue("سند یادداشت شماره {0} با موفقیت ویرایش شد"), entity.Number)
        };
    }

    #endregion
}
