/*
 * Cash leg of a shop payment item: a source cash desk and a destination correspondent.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.ShopPayment;

public class ShopPaymentItemCashParamDto
{
    public long FromCashDeskCode { get; set; }

    public long ToCorrespondentCode { get; set; }
}
