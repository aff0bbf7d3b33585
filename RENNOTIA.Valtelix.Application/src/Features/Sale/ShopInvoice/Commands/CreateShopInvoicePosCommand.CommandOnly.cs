/*
 * Shop invoice command whose fields come from ShopInvoicePosParamDto and whose result is a long
 * wrapped in BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Sale.PosCashDesk;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands
{
    public class CreateShopInvoicePosCommand : ShopInvoicePosParamDto, IRequest<BaseCommandResponse<long>>
    {
    }
}
