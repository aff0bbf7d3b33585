namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.ShopReceipt;

/// <summary>
/// Header of a shop receipt; Number is nullable so it can be left empty on input.
/// </summary>
public class ShopReceiptParamDto
{
    public string Summary { get; set; }

    public DateTime Date { get; set; }

    public long? Number { get; set; }

    public IEnumerable<ShopReceiptItemParamDto> Items { get; set; }
}
