using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopCashDesk.Commands;

/// <summary>
/// Carries what is needed to open a shop cash desk for the current user in a store.
/// </summary>
public class OpenPosCashDeskCommand : IRequest<BaseCommandResponse<long>>
{
	
    /// <summary>
    /// کد فروشگاه
    /// </summary>
    public long StoreCode { get; set; }

    /// <summary>
    /// SC کد مرکز خرید
    /// </summary>
    public short? ShoppingCenterCode { get; set; }

    /// <summary>
    /// موجودی اولیه
    /// </summary>
    public decimal InitialBalance { get; set; }

    /// <summary>
    /// شرح
    /// </summary>
    public string Summary { get; set; }
}
