/*
 * Parameter shape for a receipt: summary, date, optional number and the ReceiptItemCommandDto
 * lines.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Receipt;

public class ReceiptParamDto
{
    public string Summary { get; set; }

    public DateTime Date { get; set; }

    public long? Number { get; set; }

    public IEnumerable<ReceiptItemCommandDto> Items { get; set; }
}
