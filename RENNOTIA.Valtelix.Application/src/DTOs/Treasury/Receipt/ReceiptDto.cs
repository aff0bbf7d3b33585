/*
 * Receipt header: serial, fiscal year, number, Date with its DateLocal string, and the
 * ReceiptItemDto lines beneath it.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Receipt;

public class ReceiptDto
{
    public long Serial { get; set; }

    public short FiscalYear { get; set; }
    
    public string DateLocal { get; set; }

    public string Summary { get; set; }

    public DateTime Date { get; set; }

    public long Number { get; set; }

    public IEnumerable<ReceiptItemDto> Items { get; set; }
}
