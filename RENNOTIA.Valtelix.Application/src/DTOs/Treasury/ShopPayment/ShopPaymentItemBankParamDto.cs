/*
 * Bank leg of a shop payment item: a source bank account, a destination correspondent and an
 * optional commission.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.ShopPayment;

public class ShopPaymentItemBankParamDto
{
    public long FromBankAccountCode { get; set; }

    public long ToCorrespondentCode { get; set; }

    public decimal? Commission { get; set; }
}
