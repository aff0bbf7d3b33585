/*
 * Holds a receipt header (summary, local date, optional number) and its ReceiptItemVm lines;
 * UpdateReceiptVm adds a serial.
 */
namespace RENNOTIA.Valtelix.UI.Models.v2.Treasury.Receipt;

public class CreateReceiptVm
{
    public string Summary { get; set; }
    public string DateLocal { get; set; }
    public long? Number { get; set; }
    public IEnumerable<ReceiptItemVm> Items { get; set; }
}
