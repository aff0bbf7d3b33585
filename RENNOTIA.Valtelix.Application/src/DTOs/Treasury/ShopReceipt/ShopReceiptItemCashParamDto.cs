/*
 * Cash leg of a shop receipt item: from a correspondent into a cash desk.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.ShopReceipt;

public class ShopReceiptItemCashParamDto
{
    public long FromCorrespondentCode { get; set; }

    public long ToCashDeskCode { get; set; }
}
