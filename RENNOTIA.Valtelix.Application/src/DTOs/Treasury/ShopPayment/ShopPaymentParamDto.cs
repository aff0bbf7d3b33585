/*
 * Parameter shape for a shop payment: summary, date, optional number and the
 * ShopPaymentItemParamDto lines.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.ShopPayment;

public class ShopPaymentParamDto
{
    public string Summary { get; set; }

    public DateTime Date { get; set; }

    public long? Number { get; set; }

    public IEnumerable<ShopPaymentItemParamDto> Items { get; set; }
}
