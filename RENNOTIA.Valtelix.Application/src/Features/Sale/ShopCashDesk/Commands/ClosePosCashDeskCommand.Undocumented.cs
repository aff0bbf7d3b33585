/*
 * Carries the POS cash desk to close, the cash desk used for settlement, and the closing time.
 */
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopCashDesk.Commands;

public class ClosePosCashDeskCommand : IRequest<BaseCommandResponse<bool>>
{
    public long CashDeskCode { get; set; }

    public long PosCashDeskCode { get; set; }

    public DateTime CloseDatetime { get; set; }

}
