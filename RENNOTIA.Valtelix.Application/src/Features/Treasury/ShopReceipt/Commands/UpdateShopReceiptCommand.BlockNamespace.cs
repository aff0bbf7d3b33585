/*
 * A MediatR request carrying the ShopReceiptParamDto fields plus a Serial, answered with a boolean
 * command response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ShopReceipt;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ShopReceipt.Commands
{
    public class UpdateShopReceiptCommand : ShopReceiptParamDto, IRequest<BaseCommandResponse<bool>>
    {
        public long Serial { get; set; }
    }
}
