/*
 * Handles a create-document request by building a voucher entity and its line items from the
 * request, inserting it through the login's unit of work, then validating the stored voucher.
 * Either validation failing throws an ApplicationException carrying every error message, joined by
 * newlines, before any attachment is created. Once both pass, each usable attachment is sent as
 * its own command. The response carries the voucher number and a message chosen by state.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Accounting;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Attachment;
using RENNOTIA.Valtelix.Application.Enums.Accounting;
using RENNOTIA.Valtelix.Application.Features.General.Attachment.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Core.Document;

/// <summary>
/// این کلاس یک درخواست ارسال شده بر اساس کامند را پردازش می کند
/// </summary>
internal sealed class CreateDocumentCoreCommandHandler(
    IUnitOfWorkContext unitOfWorkContext, ITranslate translate,
    ITokenHelper tokenHelper, IMediator mediator, IDocumentValidation documentValidation)
    : IRequestHandler<CreateDocumentCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext
        _unitOfWorkContext = unitOfWorkContext;

    private readonly ITranslate _translate = translate;
    private readonly ITokenHelper _tokenHelper = tokenHelper;
    private readonly IMediator _mediator = mediator;

    private readonly IDocumentValidation _documentValidation = documentValidation;

    /// <summary>
    /// متد اصلی ایجاد سند
    /// </summary>
    /// <param name="request">پارامتر ورودی فرم</param>
    /// <param name="cancellationToken">کنسل</param>
    /// <returns>نتیجه در پاسخ پایه</returns>
    public async Task<BaseCommandResponse<long>> Handle(CreateDocumentCommand request,
        CancellationToken cancellationToken)
    {
        // Line amounts below are rounded to this decimal count; a line that leaves its currency
        // code at 0 takes this code.
        var baseCurrencyTypeCode = _tokenHelper.LoginInfo.BaseCurrencyCode;
        var baseCurrencyTypeDecimalCount = _tokenHelper.LoginInfo.BaseCurrencyDecimalCount;

        var unitWork = _unitOfWorkContext.GetUnitOfWork();

        // Date.Date drops the time of day; State and Type are cast to the numeric types the entity
        // takes.
        var doc = new Domain.Entities.Accounting.Document(request.IssuerSystem, request.FiscalYear, request.Number,
            request.DailyCode, request.ReferenceCode, request.Date.Date, request.Summary,
            request.IssuerUsername, (short)request.State, (long)request.Type, null, request.BranchCode);

        // A null Items list saves the voucher with no line items. A line that names no currency
        // is in the base currency.
        request.Items?.ToList().ForEach(x =>
        {
            // Only Debit and Credit are rounded, with Math.Round's default to-even rule: with 2
            // decimals, 12.345 becomes 12.34. Currency amounts are passed unrounded.
            doc.AddItem(x.Index, x.Account.DetailCode, x.Account.CostCenterCode, x.Account.ProjectCode,
                x.Account.SubsidiaryCode, x.Summary, Math.Round(x.Credit.ToDecimal(), baseCurrencyTypeDecimalCount),
                Math.Round(x.Debit.ToDecimal(), baseCurrencyTypeDecimalCount), x.TrackingCode,
                x.TrackingDate, x.CurrencyTypeCode == 0 ? baseCurrencyTypeCode : x.CurrencyTypeCode, x.CurrencyDebit.ToDecimal(), x.CurrencyCredit.ToDecimal(),
                x.ReferenceTable, x.ReferenceKey);
        });
        await unitWork.DocumentRepository.InsertAsync(doc);
        // Both checks run after the insert and look the voucher up by its number, date and fiscal
        // year, or by the entity itself.
        var balanceTypeRes = await _documentValidation.GetBalanceTypeOfSubsidiariesErrorsAsync(
            doc.Number, doc.Date,
            doc.FiscalYear);
        if (balanceTypeRes.Any())
            throw new ApplicationException(balanceTypeRes.Join("\n"));
        
        var maxCreditRes = await _documentValidation.GetDetailAccountMaxCreditErrorsAsync(doc);
        if (maxCreditRes.Any())
            throw new ApplicationException(maxCreditRes.Join("\n"));

        // Skips attachments marked deleted or with null or empty data; the list is null only when
        // the request has no attachments.
        var attachments = request.Attachments?.Where(x => x.IsDeleted.Not() &&
                                                          x.Data is not null && x.Data.Length > 0).ToList();
        if (attachments is not null)
        {
            foreach (AttachmentCommandDto attachment in attachments)
            {
                // Links each file to the voucher by the key "number;fiscalYear", e.g. "15;3", and
                // flags it as a note only when the state is Note.
                await _mediator.Send(new CreateAttachmentCommand()
                {
                    Data = attachment.Data,
                    FileName = attachment.FileName,
                    IsNote = request.State == DocumentState.Note,
                    IssuerSystem = request.IssuerSystem,
                    Key = request.Number + ";" + request.FiscalYear,
                });
            }
        }

        // States other than Temp and Certain, such as Note, get an empty message; the others fill
        // {0} of the translated text with the number.
        return new()
        {
            Data = doc.Number,
            Message = request.State switch
            {
                DocumentState.Temp => string.Format(_translate.GetValue("سند حسابداری به شماره {0} به صورت موقت با موفقیت ثبت شد"), doc.Number),
                DocumentState.Certain => string.Format(_translate.GetValue("سند حسابداری به شماره {0} به صورت قطعی با موفقیت ثبت شد"), doc.Number),
                _ => ""
            }
        };
    }
}
