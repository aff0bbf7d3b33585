/*
 * Runs or undoes the tax-payers control for a batch of invoice serials in the login's fiscal year.
 * When TaxPayersIsControled is true, the headers for all serials are loaded in one query. Each
 * serial then has its stored errors deleted and its header and row details checked. It ends with
 * either the controlled flag set true or one error row inserted per failed check. When the flag is
 * false, the controlled state is simply set false for every serial. Both branches return Data
 * true, and check failures show up only as stored error rows.
 */
namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Commands;

internal sealed class ChangeTaxPayersControlInvoiceCommandHandler : IRequestHandler<ChangeTaxPayersControlInvoiceCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public ChangeTaxPayersControlInvoiceCommandHandler(IUnitOfWorkContext unitOfWorkContext,
                                                       ITokenHelper tokenHelper,
                                                       ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(ChangeTaxPayersControlInvoiceCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The fiscal year comes from the login token, not the request, so every lookup, delete and
        // update below runs under the year the user is logged into.
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();

        if (request.TaxPayersIsControled)
        {
            // One batched header fetch covers all serials, and the loop below matches each serial
            // against it in memory instead of querying per invoice.
            var invoiceHeaders = await unitOfWork.BaseFactorRepository
                                                  .GetHeaderAsync(request.InvoiceSerials, fiscalYear);

            foreach (var item in request.InvoiceSerials)
            {
                // Old errors are removed first so the stored list reflects only this run. This
                // also happens for a serial with no matching header, which then ends with no
                // errors and an unchanged controlled flag.
                await unitOfWork.InvoiceRepository.DeleteTaxPayersError(fiscalYear, item);

                var errors = new List<string>();
                var taxDetail = new List<TaxDetail>();

                var invoiceHeader = invoiceHeaders.FirstOrDefault(x => x.Serial == item);

                if (invoiceHeader is not null)
                {
                    // Time is expected as hours:minutes:seconds. For example, Time "14:05:30"
                    // makes the invoice moment Date plus 14 h 5 min 30 s.
                    var timeParts = invoiceHeader.Time.Split(":");
                    var invoiceDatetime = invoiceHeader.Date.AddHours(timeParts[0].ToInt())
                                                             .AddMinutes(timeParts[1].ToInt())
                                                             .AddSeconds(timeParts[2].ToInt());

                    //بیش از 12 روز پیشین
                    if (DateTime.Now.Subtract(invoiceDatetime).TotalDays > 12)
                    {
                        // The test is strictly more than 12 days against local DateTime.Now, so an
                        // invoice 12.5 days old gets this error and one exactly 12 days old does
                        // not.
                        errors.Add("تاریخ صورتحساب بیش از 12 روز از تاریخ روز گذشته است");
                    }

                    //چک کردن شناسه مالیاتی مرجع
                    if (invoiceHeader.IsCanceled || invoiceHeader.DocumentTypeParentCode == DocumentTypeParent.ReturnSale.ToInt())
                    {
                        // Only cancelled invoices and return-sale invoices must carry a reference
                        // tax id; for other invoices an empty one passes.
                        if (invoiceHeader.TaxPayersReferenceId.IsEmpty())
                        {
                            errors.Add("شناسه مالیاتی مرجع ثبت نشده");
                        }
                    }

                    //چک کردن الگوی سامانه مودیان
                    if (invoiceHeader.TaxPayersTemplateCode <= 0)
                    {
                        // A code of zero or below counts as not set, both here and for the type
                        // code below.
                        errors.Add("الگوی سامانه مودیان ثبت نشده");
                    }

                    //چک کردن نوع صورتحساب سامانه مودیان
                    if (invoiceHeader.TaxPayersTypeCode <= 0)
                    {
                        errors.Add("نوع صورتحساب سامانه مودیان ثبت نشده");
                    }

                    //چک کردن کد ملی/شناسه اقتصادی طرف حساب
                    if (invoiceHeader.TaxPayersTypeCode == 1 && invoiceHeader.CorrespondentNationalCode.IsEmpty())
                    {
                        // The correspondent national code is required only when the type code is
                        // 1; other type codes skip this check.
                        errors.Add("کد ملی/شناسه اقتصادی طرف حساب ثبت نشده");
                    }

                    //چک کردن زمان صورت حساب مرجع
                    if (invoiceHeader.DocumentTypeParentCode == DocumentTypeParent.ReturnSale.ToInt() && invoiceHeader.TaxPayersReferenceId.IsNotEmpty())
                    {
                        // This lookup runs only for return sales that already have a reference id,
                        // so it always searches by a non-empty id.
                        var referenceInvoiceDatetime = await unitOfWork.BaseFactorRepository.GetReferenceFactorDateByTaxIdAsync(invoiceHeader.TaxPayersReferenceId);
                        // The reference invoice may not be later than this one.
                        if (referenceInvoiceDatetime > invoiceDatetime)
                        {
                            errors.Add("تاریخ صورتحساب مرجع نیمتواند کمتر مساوی تاریخ صورتحساب باشد");
                        }
                    }

                    //چک کردن سریال صورت حساب برای تکراری نبودن
                    if (!await unitOfWork.BaseFactorRepository.IsValidTaxPayersNumberAsync(invoiceHeader.Number, item))
                    {
                        // The repository judges the invoice number together with this serial, and
                        // a false result records the number as already registered.
                        errors.Add("شماره صورتحساب قبلا در سامانه مودیان ثبت شده");
                    }

                    /******************************** کنترل های کد ********************************/
                    if (invoiceHeader.DocumentTypeParentCode == DocumentTypeParent.ReturnSale.ToInt())
                    {
                        // Return sales read their rows through the returned-invoice query, and
                        // every other document type uses the ordinary detail query. In both cases
                        // the rows are materialised to a list before checking.
                        taxDetail = (await unitOfWork.InvoiceRepository.GetTaxPayersReturnedInvoiceDetailAsync(item)).ToList();
                    }
                    else
                    {
                        taxDetail = (await unitOfWork.InvoiceRepository.GetTaxPayersInvoiceDetailAsync(item)).ToList();
                    }

                    /********************** روابط مالی اینوویس **********************/
                    foreach (var detail in taxDetail)
                    {
                        // Each row is checked on its own and can add up to three messages, each
                        // naming the row by its sstt value, so one bad invoice may produce many
                        // error rows.
                        if (detail.am <= 0)
                        {
                            errors.Add($"ردیف مربوط به کالای {detail.sstt} تعداد یا مقدار نمیتواند صفر باشد");
                        }

                        // The row fails if either fee or prdis is zero or below; both must be
                        // positive to pass.
                        if (detail.fee <= 0 || detail.prdis <= 0)
                        {
                            errors.Add($"ردیف مربوط به کالای {detail.sstt} مبلغ کالا/خدمات نمیتواند صفر باشد");
                        }

                        if (detail.sstid.IsEmpty())
                        {
                            errors.Add($"ردیف مربوط به کالای {detail.sstt} شناسه کالا/خدمات ثبت نشده");
                        }
                    }

                    if (errors.Count == 0)
                    {
                        // The flag is set true only when no check failed. On failure it is left as
                        // it was, not reset to false.
                        await unitOfWork.BaseFactorRepository.UpdateTaxPayersControledStateAsync(item, fiscalYear, true);
                    }
                    else
                    {
                        foreach (var error in errors)
                        {
                            // One error row is inserted per message, in the order the checks ran.
                            await unitOfWork.InvoiceRepository.InsertTaxPayersError(fiscalYear, item, error);
                        }
                    }
                }
            }

            // Success is reported even if some invoices failed their checks, so callers must read
            // the stored errors to see which ones.
            return new BaseCommandResponse<bool>
                       {
                           Data = true,
                           Message = _translate.GetValue("کنترل صورتحساب ها با موفقیت انجام شد")
                       };
        }

        foreach (var item in request.InvoiceSerials)
        {
            // Undoing the control only clears the flag. No checks run and stored errors are left
            // in place.
            await unitOfWork.BaseFactorRepository.UpdateTaxPayersControledStateAsync(item, fiscalYear, false);
        }

        return new BaseCommandResponse<bool>
                   {
                       Data = true,
                       Message = _translate.GetValue("برگشت از کنترل صورتحساب ها با موفقیت انجام شد")
                   };
    }
}
