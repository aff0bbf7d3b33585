/*
 * Bank leg of a shop receipt item: from a correspondent into a bank account.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.ShopReceipt;

public class ShopReceiptItemBankParamDto
{
    public long FromCorrespondentCode { get; set; }

    public long ToBankAccountCode { get; set; }
}
