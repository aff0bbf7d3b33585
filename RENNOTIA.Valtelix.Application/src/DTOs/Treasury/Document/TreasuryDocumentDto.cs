/*
 * Read view of a treasury document header with its item lines. Unlike the cheque opening lists,
 * Items has no empty default: it is null until set, so it must be assigned before it is
 * enumerated.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Treasury.Document
{
    public class TreasuryDocumentDto
    {
        public string Summary { get; set; } = null!;
        public DateTime Date { get; set; }
        public long Number { get; set; }
        public long Serial { get; set; }
        public bool IsConfirmed { get; set; }
        public long? AccDocumentNumber { get; set; }
        public int IssuerUserCode { get; set; }
        public short FiscalYear { get; set; }
        public byte? SubSystemCode { get; set; }


        public IEnumerable<TreasuryDocumentItemDto> Items { get; set; } = null!; 
    }
}
