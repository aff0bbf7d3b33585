using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Sale
{
	/// <summary>
	/// A weighing scale (Gn_Scales) with the formats it prints and reads barcodes in. Code is the
	/// identity given on insert.
	/// </summary>
	[Table("Gn_Scales")]
	public class Scale
	{
		public Scale(string name, int number, int type, string ip, int? weightFlag, int? numericFlag,
			int? printFormat, int? barcodeFormat, long code = 0)
		{
			Code = code;
			Name = name;
			Number = number;
			Type = type;
			Ip = ip;
			WeightFlag = weightFlag;
			NumericFlag = numericFlag;
			PrintFormat = printFormat;
			BarcodeFormat = barcodeFormat;
		}

		public long Code { get; set; }
		public string Name { get; private set; }
		/// <summary>
		/// Stored in the Scales_No column.
		/// </summary>
		public int Number { get; private set; }
		public int Type { get; private set; }
		public string Ip { get; private set; }
		public int? WeightFlag { get; private set; }
		public int? NumericFlag { get; private set; }
		public int? PrintFormat { get; private set; }
		public int? BarcodeFormat { get; private set; }
	}
}
