/*
 * Update request for a shop invoice: the inherited invoice fields plus the serial, the fiscal year
 * and an IsReturnFromCanceled flag.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands;

public class UpdateShopInvoiceCommand : ShopInvoiceParamDto, IRequest<BaseCommandResponse<bool>>
{
    public long Serial { get; set; }
    public short FiscalYear { get; set; }
    public bool IsReturnFromCanceled { get; set; }
}
