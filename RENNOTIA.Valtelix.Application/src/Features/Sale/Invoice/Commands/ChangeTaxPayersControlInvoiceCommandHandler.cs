/*
 * Checks selected sale invoices against the taxpayers-system rules, or takes them back out of the
 * controlled state. In control mode, headers for all serials are loaded in one call for the
 * current fiscal year. Each serial then has its old stored errors deleted, and header rules and
 * per-row detail rules add messages to a list. An invoice with no messages is marked controlled;
 * otherwise each message is saved as an error row. In the other mode, each serial is only marked
 * not controlled. Both modes return Data true, so rule failures show up in the stored errors and
 * are never thrown.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;

internal sealed class ChangeTaxPayersControlInvoiceCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    ITokenHelper tokenHelper,
    ITranslate translate)
    : IRequestHandler<ChangeTaxPayersControlInvoiceCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private ITokenHelper _tokenHelper = tokenHelper;
    private ITranslate _translate = translate;

    public async Task<BaseCommandResponse<bool>> Handle(ChangeTaxPayersControlInvoiceCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The same short year value scopes the header lookup, the error deletes and inserts, and
        // every state update below.
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);
        if (request.TaxPayersIsControled)
        {
            var invoiceHeaders = await unitOfWork.BaseFactorRepository.GetHeaderAsync(request.InvoiceSerials, fiscalYear);

            foreach (var item in request.InvoiceSerials)
            {
                // Old errors are deleted before validation, so each run replaces an invoice's
                // error list instead of adding to it. This happens even when no header matches the
                // serial.
                await unitOfWork.InvoiceRepository.DeleteTaxPayersError(fiscalYear, item);
                var errors = new List<string>();
                var invoiceDetails = new List<TaxDetail>();
                // A serial with no matching header is skipped: it gets no errors and no state
                // change.
                var invoiceHeader = invoiceHeaders.FirstOrDefault(x => x.Serial == item);
                if (invoiceHeader != null)
                {
                    #region Start Validate

                    // Time must have at least three colon-separated parts. For example, "14:05:30"
                    // adds 14 hours, 5 minutes and 30 seconds to Date; fewer parts make the
                    // indexing below throw.
                    var timeArray = invoiceHeader.Time.Split(":");
                    var invoiceDatetime = invoiceHeader.Date.AddHours(timeArray[0].ToInt(-1))
                        .AddMinutes(timeArray[1].ToInt(-1))
                        .AddSeconds(timeArray[2].ToInt(-1));

                    // The age is measured from the combined date and time, not from the date
                    // alone. For example, an invoice at day 1 00:00 checked at day 13 00:01 is
                    // about 12.0007 days old and fails.
                    if ((DateTime.Now - invoiceDatetime).TotalDays > 12)
                    {
                        errors.Add("تاریخ صورتحساب بیش از 12 روز از تاریخ روز گذشته است");
                    }

                    // Canceled invoices and return sales both need a stored reference tax id.
                    if (invoiceHeader.IsCanceled
                        || invoiceHeader.DocumentTypeParentCode == DocumentTypeParent.ReturnSale.ToInt(-1))
                    {
                        if (invoiceHeader.TaxPayersReferenceId.IsEmpty())
                        {
                            errors.Add("شناسه مالیاتی مرجع ثبت نشده");
                        }
                    }

                    if (invoiceHeader.TaxPayersTemplateCode <= 0)
                    {
                        errors.Add("الگوی سامانه مودیان ثبت نشده");
                    }

                    if (invoiceHeader.TaxPayersTypeCode <= 0)
                    {
                        errors.Add("نوع صورتحساب سامانه مودیان ثبت نشده");
                    }

                    // Only type code 1 requires the counterparty's national code or economic id.
                    if (invoiceHeader.TaxPayersTypeCode == 1 && invoiceHeader.CorrespondentNationalCode.IsEmpty())
                    {
                        errors.Add("کد ملی/شناسه اقتصادی طرف حساب ثبت نشده");
                    }

                    // The referenced invoice's date is fetched only when a return sale carries a
                    // reference id. An error is added when that date is later than this invoice's
                    // date and time.
                    if (invoiceHeader.DocumentTypeParentCode == DocumentTypeParent.ReturnSale.ToInt(-1)
                        && invoiceHeader.TaxPayersReferenceId.IsNotEmpty())
                    {
                        var referenceFactorDate =
                            await unitOfWork.BaseFactorRepository.GetReferenceFactorDateByTaxIdAsync(invoiceHeader
                                .TaxPayersReferenceId);

                        if (referenceFactorDate > invoiceDatetime)
                        {
                            errors.Add("تاریخ صورتحساب مرجع نیمتواند کمتر مساوی تاریخ صورتحساب باشد");
                        }
                    }

                    // The number check is done in the repository, given both the invoice number
                    // and its serial.
                    if ((await unitOfWork.BaseFactorRepository.IsValidTaxPayersNumberAsync(invoiceHeader.Number,
                            item)).Not())
                    {
                        errors.Add("شماره صورتحساب قبلا در سامانه مودیان ثبت شده");
                    }

                    #endregion

                    #region Check Invoice else ReturnInvoice

                    // Return sales read their rows from the returned-invoice detail query and all
                    // other invoices from the regular one. Both give TaxDetail rows that are
                    // checked the same way.
                    if (invoiceHeader.DocumentTypeParentCode ==
                        DocumentTypeParent.ReturnSale.ToInt(-1))
                    {
                        invoiceDetails = (await unitOfWork.InvoiceRepository
                            .GetTaxPayersReturnedInvoiceDetailAsync(item)).ToList();
                    }
                    else
                    {
                        invoiceDetails =
                            (await unitOfWork.InvoiceRepository.GetTaxPayersInvoiceDetailAsync(item))
                            .ToList();
                    }

                    #endregion

                    // One row can add up to three messages, each naming the item by row.sstt. The
                    // checks are: am zero or below, fee or prdis zero or below, and an empty
                    // sstid.
                    foreach (var row in invoiceDetails)
                    {
                        if (row.am <= 0)
                            errors.Add($"ردیف مربوط به کالای {row.sstt} تعداد یا مقدار نمیتواند صفر باشد");

                        if (row.fee <= 0 || row.prdis <= 0)
                            errors.Add($"ردیف مربوط به کالای {row.sstt} مبلغ کالا/خدمات نمیتواند صفر باشد");

                        if (row.sstid.IsEmpty())
                            errors.Add($"ردیف مربوط به کالای {row.sstt} شناسه کالا/خدمات ثبت نشده");
                    }

                    // Only an invoice with no messages is set to controlled; an invoice with
                    // errors gets no state update here.
                    if (errors.Count == 0)
                    {
                        await unitOfWork.BaseFactorRepository.UpdateTaxPayersControledStateAsync(item, fiscalYear,
                            true);
                    }
                    else
                    {
                        foreach (var error in errors)
                        {
                            await unitOfWork.InvoiceRepository.InsertTaxPayersError(fiscalYear, item, error);
                        }
                    }
                }
            }

            // The success message is returned even when some invoices stored errors.
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("کنترل صورتحساب ها با موفقیت انجام شد")
            };
        }

        // Taking invoices out of control runs no validation and leaves their stored errors in
        // place.
        foreach (var item in request.InvoiceSerials)
        {
            await unitOfWork.BaseFactorRepository.UpdateTaxPayersControledStateAsync(item, fiscalYear, false);
        }

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("برگشت از کنترل صورتحساب ها با موفقیت انجام شد")
        };
    }
}
