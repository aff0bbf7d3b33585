using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Valtelix.Domain.Dtos.Sale;

namespace RENNOTIA.Valtelix.Domain.Entities.Sale
{
	/// <summary>
	/// A sale invoice (Factor), identified by its serial and fiscal year, with the tax office
	/// information set on it.
	/// </summary>
	[Table("Factor")]
	public class Invoice
	{
		public Invoice(InvoiceHeaderParam header)
		{
			Serial = header.Serial;
			FiscalYear = header.FiscalYear;
			Time = header.Time;
		}

		public long Serial { get; private set; }
		public short FiscalYear { get; private set; }
		public string Time { get; private set; }
		public TaxInfo TaxInfo { get; private set; }

		/// <summary>
		/// Sets the tax office fields of this invoice, replacing any set before.
		/// </summary>
		public void SetTaxInfo(string tins, short? ft, byte tob, string tinb, string bpn, string scln, string scc,
			string crn, string billid, string sbc, string bbc, string cdcn, string cdcd)
		{
			TaxInfo = new TaxInfo(Serial, FiscalYear)
			{
				Tins = tins,
				Ft = ft,
				Tob = tob,
				Tinb = tinb,
				Bpn = bpn,
				Scln = scln,
				Scc = scc,
				Crn = crn,
				Billid = billid,
				Sbc = sbc,
				Bbc = bbc,
				Cdcn = cdcn,
				Cdcd = cdcd
			};
		}
	}
}
