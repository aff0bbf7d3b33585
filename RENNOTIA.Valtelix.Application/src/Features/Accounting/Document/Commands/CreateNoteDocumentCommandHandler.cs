/*
 * Builds a note accounting voucher from the request, stores it, then attaches the supplied files
 * to it through a separate attachment command. The header takes the logged-in user's name. Each
 * line item is added with its debit and credit rounded to the base currency's decimal count, and
 * the voucher is inserted before any attachment is sent. Attachments are linked by a
 * "Number;FiscalYear" key flagged as note, the same key form the note delete handler uses to
 * remove them. The response carries the voucher number and a translated success message.
 */
using System.Linq;
using AutoMapper;
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Document;
using RENNOTIA.Valtelix.Application.DTOs.General.Attachment;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Validators;
using RENNOTIA.Valtelix.Application.Features.General.Attachment.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting.NoteDocumentAggregate;
using RENNOTIA.Valtelix.Domain.Enums;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;

/// <summary>
/// The voucher fields come from NoteDocumentParamDto (CreateNoteDocumentCommand.cs).
/// </summary>
public partial class CreateNoteDocumentCommand : IRequest<BaseCommandResponse<long>>
{
    public short? AutoCertain { get; set; }
    public bool Recycle { get; set; }
    public bool NullIfEmpty { get; set; }
    public bool DeleteAttachment { get; set; }
}

internal sealed partial class CreateNoteDocumentCommandHandler : IRequestHandler<CreateNoteDocumentCommand, BaseCommandResponse<long>>
{
    /// <summary>
    /// Used only to send one attachment command for each file that is kept.
    /// </summary>
    private readonly IMediator _mediator;

    public CreateNoteDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate,
        ITokenHelper tokenHelper, IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _tokenHelper = tokenHelper;
        _mediator = mediator;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateNoteDocumentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Decimal count of the base currency; it is applied to the debit and credit below but not
        // to the currency debit and credit amounts.
        int baseCurrencyTypeDecimalCount = _tokenHelper.LoginInfo.BaseCurrencyDecimalCount;

        RENNOTIA.Valtelix.Domain.Entities.Accounting.NoteDocumentAggregate.NoteDocument entityParam = new RENNOTIA.Valtelix.Domain.Entities.Accounting.NoteDocumentAggregate.NoteDocument(
            request.FiscalYear,
            request.Number,
            request.DailyCode,
            request.ReferenceCode,
            request.Date,
            request.Summary,
            _tokenHelper.LoginInfo.UserName
        );
        // A null Items list adds no lines, and the voucher is still inserted.
        request.Items?.ToList().ForEach(x =>
        {
            // Math.Round on a decimal rounds half to even: with 2 decimals a credit of 12.345
            // becomes 12.34 and 12.355 becomes 12.36.
            entityParam.AddItem(
                   x.Index
                , x.Account?.DetailCode
                , x.Account?.CostCenterCode
                , x.Account?.ProjectCode
                , x.Account?.SubsidiaryCode
                , x.Summary
                , Math.Round(x.Credit.ToDecimal(), baseCurrencyTypeDecimalCount)
                , Math.Round(x.Debit.ToDecimal(), baseCurrencyTypeDecimalCount)
                , x.TrackingCode
                , x.TrackingDate
                , x.CurrencyTypeCode
                , x.CurrencyDebit.ToDecimal()
                , x.CurrencyCredit.ToDecimal()
                , null
                );
        });

        await unitOfWork.NoteDocumentRepository.InsertAsync(entityParam);

        // Keeps only files not marked deleted that have data; a null Data makes the lifted
        // comparison false, so such a file is dropped.
        var attachments = request.Attachments?.Where(x => x.IsDeleted.Not() && x.Data?.Length > 0)
            .ToList();
        if (attachments != null)
        {
            foreach (var x in attachments)
            {
                // Sent one at a time after InsertAsync, so each attachment is created after the
                // voucher has been handed to the unit of work.
                await _mediator.Send(new CreateAttachmentCommand()
                {
                    Data = x.Data,
                    FileName = x.FileName,
                    Key = $"{request.Number};{request.FiscalYear}",
                    IsNote = true,
                    IssuerSystem = SystemModule.Accounting,
                });
            }
        }

        // Reports the number held by the created entity.
        return new BaseCommandResponse<long>()
        {
            Data = entityParam.Number,
            Message = string.Format(_translate.GetValue("سند حسابداری یاداشت به شماره {0} با موفقیت ثبت شد"), entityParam.Number)
        };
    }
}
