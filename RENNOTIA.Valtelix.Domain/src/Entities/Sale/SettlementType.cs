using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Sale
{
	/// <summary>
	/// A settlement type (Sl_PardakhtTypes) and the tax office type it stands for. A Code of zero
	/// or less (or none) lets the repository take the next code on insert.
	/// </summary>
	[Table("Sl_PardakhtTypes")]
	public class SettlementType
	{
		public SettlementType(string name, short taxEquivalentCode, string summary, long? code = null)
		{
			Code = code ?? 0;
			Name = name;
			TaxEquivalentCode = taxEquivalentCode;
			Summary = summary;
		}

		public long Code { get; set; }
		public string Name { get; private set; }
		/// <summary>
		/// Stored in the CodeMoadelTax column.
		/// </summary>
		public short TaxEquivalentCode { get; private set; }
		public string Summary { get; private set; }
	}
}
