/*
 * Flat result for one sent invoice, pairing its reference number and tax ID with serial, type and
 * commodity details.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;

public class SendInvoiceResultDto {
    public string ReferenceNumber { get; set; }
    public long FactorSerial { get; set; }
    public int FactorType { get; set; }
    public string Description { get; set; }
    public string Title { get; set; }
    public string CommodityCode { get; set; }
    public string TaxId { get; set; }
}
