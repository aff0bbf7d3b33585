/*
 * Update command for a shop receipt: the shared receipt parameters plus the Serial of the receipt
 * to change.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ShopReceipt;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ShopReceipt.Commands;

public class UpdateShopReceiptCommand : ShopReceiptParamDto, IRequest<BaseCommandResponse<bool>>
{
    public long Serial { get; set; }
}
