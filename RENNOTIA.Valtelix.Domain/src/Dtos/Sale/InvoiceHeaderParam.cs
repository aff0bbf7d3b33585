namespace RENNOTIA.Valtelix.Domain.Dtos.Sale
{
	/// <summary>
	/// The header values a sale invoice is built from: its serial, fiscal year and time.
	/// </summary>
	public class InvoiceHeaderParam
	{
		public long Serial { get; set; }
		public short FiscalYear { get; set; }
		public string Time { get; set; }
	}
}
