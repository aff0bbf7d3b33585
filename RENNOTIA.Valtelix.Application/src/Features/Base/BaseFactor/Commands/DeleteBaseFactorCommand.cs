/*
 * Deletes a batch of purchase or sale invoices ("factors") for one fiscal year. For each requested
 * serial that has a stored header, it first detaches linked records: warehouse handling documents,
 * the treasury document and its settlement, the shop-invoice settlement and per-item document
 * links. Only then are the tax info and the invoice itself removed. For stock-entering invoices,
 * it then checks that the removal left no negative or invalid tracked stock, and throws if it did.
 * Per-invoice messages are collected and returned joined with HTML line breaks.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using System.Collections.Generic;
using RENNOTIA.Valtelix.Domain.Enums;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using Utils;
using RENNOTIA.Valtelix.Application.Enums.Sale.DocumentType;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands
{

    /// <summary>
    /// Request naming the invoices to delete. Serials is enumerated several times by the handler,
    /// so it should be a re-readable collection.
    /// </summary>
    public class DeleteFactorCommand : IRequest<BaseCommandResponse<bool>>
    {
        public IEnumerable<long> Serials { get; set; }
        public short FiscalYear { get; set; }

    }

    internal sealed class DeleteFactorCommandHandler
        : IRequestHandler<DeleteFactorCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        private readonly IMediator _mediator;

        public DeleteFactorCommandHandler(
            IUnitOfWorkContext unitOfWorkContext,
            ITranslate translate,
            IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _mediator = mediator;
        }

        /// <summary>
        /// Processes serials in request order. An exception from any step stops the loop, so later
        /// serials are not touched and no response is built.
        /// </summary>
        public async Task<BaseCommandResponse<bool>> Handle(DeleteFactorCommand request, CancellationToken cancellationToken)
        {

            IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // All headers are fetched in one call and matched per serial below.
            var documents = await unitOfWork.BaseFactorRepository.GetHeaderAsync(request.Serials, request.FiscalYear);

            var messages = new List<string>();


            // A serial with no matching header is skipped without any message.
            foreach (long serial in request.Serials)
            {
                var document = documents.FirstOrDefault(x => x.Serial == serial);
                if (document != null)
                {
                    //تسویه سند انبار
                    long wareHouseSerial = await unitOfWork.WareHouseHandlingRepository.GetCodeByAdditionalDocumentAsync(serial, request.FiscalYear);

                    // A code above zero means a warehouse document references this invoice as its
                    // additional document; unlinking keeps that warehouse document while dropping
                    // the reference.
                    if (wareHouseSerial > 0)
                    {

                        await unitOfWork.WareHouseHandlingRepository.UnLinkAdditionalDocumentAsync(wareHouseSerial, request.FiscalYear);
                    }

                    // The same serial is checked again, this time as a deduction document, since
                    // it may be linked in either role.
                    wareHouseSerial = await unitOfWork.WareHouseHandlingRepository.GetCodeByDeductionDocumentAsync(serial, request.FiscalYear);

                    if (wareHouseSerial > 0)
                    {

                        await unitOfWork.WareHouseHandlingRepository.UnLinkDeductionDocumentAsync(wareHouseSerial, request.FiscalYear);
                    }

                    // The settlement and the stored accounting number are cleared before the
                    // treasury document is deleted. The delete runs as Sale or Purchase depending
                    // on the invoice side, and its message is added to the response.
                    if (document.TrsDocumentSerial.HasValue)
                    {
                        await unitOfWork.BaseFactorRepository.DeleteTrsSettlementAsync([serial], request.FiscalYear);
                        await unitOfWork.BaseFactorRepository.UpdateAccDocumentNumberAsync(serial, request.FiscalYear, null);

                        var trsDeleteResult = await _mediator.Send(new DeleteTrsDocumentCommand { RequesterSystem = document.IsSaleDocument ? SystemModule.Sale : SystemModule.Purchase, Serials = [document.TrsDocumentSerial.Value] });
                        messages.Add(trsDeleteResult.Message);

                    }

                    // Only invoices tied to a POS cash desk have a shop-invoice settlement to
                    // remove.
                    if (document.PosCashDeskCode != null)
                    {
                        await _mediator.Send(new DeleteShopInvoiceSettlementCommand { FiscalYear = request.FiscalYear, InvoiceSerial = serial }, cancellationToken);
                    }

                    var itemCodes = await unitOfWork.BaseFactorRepository.GetItemCodesAsync(serial, request.FiscalYear);

                    // Each item's link into other documents is cleared one call at a time, before
                    // the items themselves go with DeleteAsync.
                    foreach (var itemCode in itemCodes)
                    {
                        await unitOfWork.BaseFactorRepository.ClearInDocument(itemCode);
                    }



                    // Items are read before DeleteAsync, which removes them, for the stock checks below.
                    var items = ((await unitOfWork.BaseFactorRepository.GetAllItemsBySerialAsync(serial, request.FiscalYear)).Result);

                    // Tax info is removed before the invoice row it belongs to.
                    await unitOfWork.BaseFactorRepository.DeleteTaxInfoAsync(serial, request.FiscalYear);
                    await unitOfWork.BaseFactorRepository.DeleteAsync(serial, request.FiscalYear);

                    // Only invoices that move stock into a store can, when removed, leave stock
                    // negative, so outgoing or non-inventory invoices skip these checks.
                    if (document.IsInventoryEffectable && document.StateInOut == (int)StateInOut.In)
                    {
                        var errorMessages = new List<string>();

                        // The negative-stock check runs unless the "AnbarAllowNegative" setting
                        // reads as true. Each non-service item is checked at the invoice's store
                        // and date, so two items with the same product yield two lookups and
                        // possibly two messages.
                        if (!(await _mediator.Send(new GetKeyValueQuery { Key = "AnbarAllowNegative" })).Data.ToBool(false))
                        {
                            foreach (var product in items.Where(x => !x.ProductIsServices))
                            {


                                var negativeRemainedProducts = await unitOfWork.BaseFactorRepository.GetNegativeRemainedProducts(request.FiscalYear, document.StoreCode, product.ProductCode, product.ProductPropertyCode, product.ProductSerialNumber, document.Date);

                                if (negativeRemainedProducts.Any())
                                {
                                    errorMessages.Add(string.Format(_translate.GetValue("موجودی کالای {0} درانبار {1} درتاریخ {2} کافی نمی باشد. در صورت تمایل به منفی شدن موجودی، در قسمت تنظیمات خرید و فروش گزینه منفی شدن موجودی انبار را فعال نمایید"), product.ProductName, document.StoreName, document.Date.GetSystemDate() + " " + document.Time));
                                }

                            }
                        }

                        // Items whose tracking state is neither "0" nor "-1" trigger the tracking
                        // check, but all item product codes are passed to the lookup.
                        if (items.Where(x => x.ProductTrackingState != "0" && x.ProductTrackingState != "-1").Select(x => x.ProductCode.ToLong()).Any())
                        {
                            var negativeStatedProducts = await unitOfWork.BaseFactorRepository.GetNegativeRemainedStatedProducts(serial, request.FiscalYear, items.Select(x => x.ProductCode));

                            if (negativeStatedProducts.Any())
                            {
                                foreach (var product in negativeStatedProducts)
                                {
                                    errorMessages.Add(string.Format(_translate.GetValue("عوامل رهگیری برای کالای {0} و سریال یا پارت {1} نامعتبر است"), product.ProductName, product.ProductSerialNumber));
                                }
                            }
                        }

                        // Errors are thrown together after the delete calls have already run.
                        // Whether those deletes persist depends on how the unit of work handles
                        // the exception.
                        if (errorMessages.Any())
                        {
                            throw new System.ApplicationException(errorMessages.Join("<br />"));
                        }
                    }


                    // The log key is "fiscalYear;serial" only for a single-serial request, for
                    // example "1402;5". With two or more serials it is just "1402;" for every
                    // logged invoice.
                    await unitOfWork.BaseFactorRepository.InsertLogAsync(
                                 string.Format(_translate.GetValue("حذف سند {0}"), document.DocumentTypeName),
                                 "Del",
                                 request.FiscalYear + ";" + ((request.Serials.Count() > 1) ? "" : request.Serials.First().ToString())
                            );

                    // The success message names the document type and its number, not its serial.
                    messages.Add(string.Format(_translate.GetValue("{0} شماره {1} با موفقیت حذف شد "), document.DocumentTypeName, document.Number));
                }
            }

            // Data is true whenever the loop completes, even if no requested serial matched a
            // header and Message is empty.
            return new()
            {
                Data = true,
                Message = messages.Join("<br />")
            };
        }
    }

}
