/*
 * Carries the shop invoice fields inherited from ShopInvoiceParamDto, plus the document type
 * parent and shop system that steer the handler's path.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Enums.WareHouse;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands
{
    public class CreateShopInvoiceCommand : ShopInvoiceParamDto, IRequest<BaseCommandResponse<long>>
    {
        /// <summary>
        /// Cast to DocumentTypeParent to look up the document type; PreInvoice skips the
        /// payment-method checks.
        /// </summary>
        public SaleDocumentTypeParent DocumentTypeParentCode { get; set; }
        public int DocumentTypeCode { get; set; }
        public ShopSystemType ShopSystemCode { get; set; }
    }
}
