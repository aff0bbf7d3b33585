using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopCashDesk.Commands;

/// <summary>
/// Carries what is needed to close a shop cash desk and settle it into a treasury cash desk.
/// </summary>
public class ClosePosCashDeskCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// کد صندوق تنظیمات صندوق
    /// </summary>
    public long CashDeskCode { get; set; }

    /// <summary>
    /// کد صندوق فروشگاه
    /// </summary>
    public long PosCashDeskCode { get; set; }

    /// <summary>
    /// زمان بستن صندوق
    /// </summary>
    public DateTime CloseDatetime { get; set; }
}
