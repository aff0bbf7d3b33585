using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Valtelix.Domain.Enums.Sale;

namespace RENNOTIA.Valtelix.Domain.Entities.Sale
{
	/// <summary>
	/// One settlement row of a shop invoice (Sl_PayInfo): how much was paid, in which way, and on
	/// which card reader, registered now.
	/// </summary>
	[Table("Sl_PayInfo")]
	public class ShopSettlement
	{
		public ShopSettlement(PosInvoiceSettlementType type, long invoiceSerial, short fiscalYear, decimal amount,
			long? posCode, string trackingCode, DateTime? trackingDate)
		{
			Type = type;
			InvoiceSerial = invoiceSerial;
			FiscalYear = fiscalYear;
			Amount = amount;
			PosCode = posCode;
			TrackingCode = trackingCode;
			TrackingDate = trackingDate;
			RegDate = DateTime.Now;
		}

		public PosInvoiceSettlementType Type { get; private set; }
		/// <summary>
		/// Stored in the CodeNoeePardakht column.
		/// </summary>
		public int TypeCode => (int)Type;
		/// <summary>
		/// The name of the settlement way, stored translated in the NoePardakht column.
		/// </summary>
		public string TypeName => Type switch
		{
			PosInvoiceSettlementType.Cash => "نقد",
			PosInvoiceSettlementType.Cheque => "چک",
			PosInvoiceSettlementType.Pos => "کارتخوان",
			PosInvoiceSettlementType.Debit => "نسیه",
			_ => Type.ToString()
		};
		public long InvoiceSerial { get; private set; }
		public short FiscalYear { get; private set; }
		public decimal Amount { get; private set; }
		/// <summary>
		/// Stored in the CodeBank column.
		/// </summary>
		public long? PosCode { get; private set; }
		public string TrackingCode { get; private set; }
		public DateTime? TrackingDate { get; private set; }
		public DateTime RegDate { get; private set; }
		public string Summary { get; set; }
	}
}
