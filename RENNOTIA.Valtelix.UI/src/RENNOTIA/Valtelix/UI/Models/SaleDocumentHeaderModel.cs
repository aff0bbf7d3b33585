namespace RENNOTIA.Valtelix.UI.Models
{
    /// <summary>
    /// Header of a sale document (SaleDocumentModel.Header): its date and time, document type and
    /// sale system, store, customers, shopping centre and marketer. The shop screen fills it from
    /// the loaded invoice and sends it back with the lines; -1 serial means a new invoice.
    /// </summary>
    public class SaleDocumentHeaderModel
    {
        public long FactorSerial { get; set; } = -1;
        public long CodeAtf { get; set; }
        public DateTime? FactorDate { get; set; }
        public string FactorTime { get; set; }
        public string DocumentDateLocal { get; set; }
        public long DocumentTypeCode { get; set; }
        public int? DocumentTypeParentCode { get; set; }
        public int SaleSystemCode { get; set; }
        public bool NumberingSave { get; set; }
        public long StoreCode { get; set; }
        public long CustomerCode { get; set; }
        public string CustomerName { get; set; }
        public string CustomerDesc { get; set; }
        public long? Customer2Code { get; set; }
        public string EtcTel { get; set; }
        public long? ShoppingCenterCode { get; set; }
        public long? MarketerCode { get; set; }
        public long? SaleModelCode { get; set; }
        public decimal? CurrencyRate { get; set; }
    }
}
