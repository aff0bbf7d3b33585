/*
 * Deletes factor documents by serial within one fiscal year. All headers are loaded once, and
 * serials without a header are skipped silently. For each header it unlinks warehouse handling
 * records, removes any treasury document and shop-invoice settlement, clears item links, and
 * deletes the tax info and the document itself. For inventory-affecting documents with StateInOut
 * 1, it then checks stock and tracking and throws if either check fails. Each deleted document
 * adds a success message, and the messages are joined into the response.
 */
using System;
using AutoMapper;
using System.Collections.Generic;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;

internal sealed class DeleteFactorCommandHandler : IRequestHandler<DeleteFactorCommand, BaseCommandResponse<bool>>
{
    /// <summary>
    /// Supplies the unit of work that every repository call in Handle goes through.
    /// </summary>
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IMediator _mediator;
    public DeleteFactorCommandHandler(IUnitOfWorkContext unitOfWorkContext,
      ITranslate translate,
      IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _mediator = mediator;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteFactorCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // One batched header read for all serials, matched per serial below rather than queried
        // inside the loop.
        var documents = await unitOfWork.BaseFactorRepository.GetHeaderAsync(request.Serials, request.FiscalYear);
        var messages = new List<string>();
        foreach (var serial in request.Serials)
        {
            // A serial with no header in this fiscal year gets no message and no error.
            var document = documents.FirstOrDefault(x => x.Serial == serial);

            if(document != null)
            {
                // A code greater than 0 means a warehouse handling record references this serial
                // as its additional document, so that link is removed before the factor goes. The
                // deduction link is handled the same way.
                var code = await unitOfWork.WareHouseHandlingRepository.GetCodeByAdditionalDocumentAsync(serial, request.FiscalYear);
                if (code > 0) await unitOfWork.WareHouseHandlingRepository.UnLinkAdditionalDocumentAsync(code, request.FiscalYear);

                code = await unitOfWork.WareHouseHandlingRepository.GetCodeByDeductionDocumentAsync(serial, request.FiscalYear);
                if (code > 0) await unitOfWork.WareHouseHandlingRepository.UnLinkDeductionDocumentAsync(code, request.FiscalYear);


                // A linked treasury document is removed in order: settlements first, then the
                // accounting number is set to null, then the treasury document is deleted through
                // its own command, tagged Sale or BaseFactor by IsSaleDocument. Its message joins
                // the results.
                if (document.TrsDocumentSerial != null)
                {
                    await unitOfWork.BaseFactorRepository.DeleteTrsSettlementAsync(new long[] { serial }, request.FiscalYear);
                    await unitOfWork.BaseFactorRepository.UpdateAccDocumentNumberAsync(serial, request.FiscalYear, null);
                    var deleteTrsDoc = await _mediator.Send(new DeleteTrsDocumentCommand()
                    {
                        Serials = new[] { document.TrsDocumentSerial.Value },
                        RequesterSystem = document.IsSaleDocument ? SystemModule.Sale : SystemModule.BaseFactor
                    });
                    messages.Add(deleteTrsDoc.Message);
                }

                // Documents with a POS cash desk have their shop-invoice settlement removed
                // through a separate command.
                if (document.PosCashDeskCode != null)
                {
                    await _mediator.Send(new DeleteShopInvoiceSettlementCommand()
                    {
                        FiscalYear = request.FiscalYear,
                        InvoiceSerial = serial,
                    }, cancellationToken);
                }


                // Each item code is cleared before the document delete below.
                var codes = await unitOfWork.BaseFactorRepository.GetItemCodesAsync(serial, request.FiscalYear);
                foreach (var c in codes)
                {
                    await unitOfWork.BaseFactorRepository.ClearInDocument(c);
                }

                // Items are read before the delete, which removes them, for the stock checks below.
                var items = (await unitOfWork.BaseFactorRepository.GetAllItemsBySerialAsync(serial, request.FiscalYear)).Result;
                await unitOfWork.BaseFactorRepository.DeleteTaxInfoAsync(serial, request.FiscalYear);
                await unitOfWork.BaseFactorRepository.DeleteAsync(serial, request.FiscalYear);
                
                // Stock checks run only after the delete, so they see the remaining stock without
                // this document. Only inventory-affecting documents with StateInOut 1 are checked.
                if (document.IsInventoryEffectable && document.StateInOut == 1)
                {
                    var errorMessages = new List<string>();

                    // The key's value is converted to bool. When it is false, every non-service
                    // item is checked for stock that would go negative.
                    if (!TextExtensions.ToBool(
                            (await _mediator.Send(new GetKeyValueQuery() { Key = "AnbarAllowNegative" }))
                            .Data))
                    {
                        var allowed = items.Where(x => !x.ProductIsServices);
                        foreach (var product in allowed)
                        {
                            // The item's own store wins when it is positive, otherwise the
                            // header's. For example, item 0 and header 4 gives store 4. When
                            // neither is positive, the item is skipped.
                            var storeCode = product.StoreCode > 0 ? product.StoreCode : document.StoreCode;
                            if (storeCode > 0)
                            {
                                var remains = await unitOfWork.BaseFactorRepository.GetNegativeRemainedProducts(
                                    request.FiscalYear,
                                    storeCode,
                                    product.ProductCode,
                                    product.ProductPropertyCode,
                                    product.ProductSerialNumber,
                                    document.Date);
                                if (remains.Any())
                                {
                                    var storeName = !string.IsNullOrEmpty(product.StoreName)
                                        ? product.StoreName
                                        : document.StoreName;
                                    errorMessages.Add(string.Format(
                                        _translate.GetValue(
                                            "موجودی کالای {0} درانبار {1} درتاریخ {2} کافی نمی باشد. در صورت تمایل به منفی شدن موجودی، در قسمت تنظیمات خرید و فروش گزینه منفی شدن موجودی انبار را فعال نمایید"),
                                        product.ProductName, storeName, $"{document.Date.GetSystemDate()} {document.Time}"));
                                }
                            }
                        }
                    }

                    // Tracking is checked when any item has a state other than "0" or "-1". The
                    // lookup is then given the product codes of all items, not only the tracked
                    // ones.
                    if (items.Where(x => x.ProductTrackingState != "0" && x.ProductTrackingState != "-1").Select(x => x.ProductCode.ToLong()).Any())
                    {
                        var remStItems = await unitOfWork.BaseFactorRepository.GetNegativeRemainedStatedProducts(serial, request.FiscalYear, items.Select(x => x.ProductCode));
                        if (remStItems.Any())
                        {
                            foreach (var rem in remStItems)
                            {
                                errorMessages.Add(string.Format(
                                     _translate.GetValue(
                                         "عوامل رهگیری برای کالای {0} و سریال یا پارت {1} نامعتبر است"), rem.ProductName,
                                     rem.ProductSerialNumber));
                            }
                        }
                    }

                    if (errorMessages.Any())
                    {
                        // All stock and tracking errors are joined with "<br />" into one
                        // exception. This stops the loop, so no later serial is processed and no
                        // response is returned.
                        throw new ApplicationException(string.Join("<br />", errorMessages));
                    }

                }

                // The log key is fiscal year, ";" and the serial when the request has one serial.
                // For example, year 5 and serial 57 give "5;57". With several serials it is "5;"
                // alone.
                await unitOfWork.BaseFactorRepository.InsertLogAsync(
                    string.Format(_translate.GetValue("حذف سند {0}"), document.DocumentTypeName),
                    "Del", (request.FiscalYear + ";" + (request.Serials.Count() > 1 ? "" : (object)request.Serials.First())));
                messages.Add(string.Format(_translate.GetValue("{0} شماره {1} با موفقیت حذف شد "), document.DocumentTypeName, document.Number));

            }
        }

        // Data is true whenever no exception was thrown, even if no serial matched, in which case
        // the message is empty.
        return new BaseCommandResponse<bool>() { Data = true, Message = string.Join("<br />", messages) };
    }
}
