using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Sale
{
	/// <summary>
	/// The extra fields an invoice sends to the tax office (Gn_FactorTaxInfo), keyed by invoice
	/// serial and fiscal year. The short names are the tax office's field names.
	/// </summary>
	[Table("Gn_FactorTaxInfo")]
	public class TaxInfo
	{
		public TaxInfo(long invoiceSerial, short fiscalYear)
		{
			InvoiceSerial = invoiceSerial;
			FiscalYear = fiscalYear;
		}

		public long InvoiceSerial { get; private set; }
		public short FiscalYear { get; private set; }
		public string Tins { get; set; }
		public short? Ft { get; set; }
		public byte Tob { get; set; }
		public string Tinb { get; set; }
		public string Bpn { get; set; }
		public string Scln { get; set; }
		public string Scc { get; set; }
		public string Crn { get; set; }
		public string Billid { get; set; }
		public string Sbc { get; set; }
		public string Bbc { get; set; }
		public string Cdcn { get; set; }
		public string Cdcd { get; set; }
	}
}
