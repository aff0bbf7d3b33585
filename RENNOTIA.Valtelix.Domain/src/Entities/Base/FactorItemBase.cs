using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Base
{
	/// <summary>
	/// One line of a sale invoice or warehouse document (RizFactor). Qty carries the document's
	/// in/out sign. Code is given on insert; a line with a Code above zero is an existing line.
	/// </summary>
	[Table("RizFactor")]
	public class FactorItemBase
	{
		private readonly List<FactorItem_ModifierDetail> _modifiers = new();

		/// <summary>For reading a stored line back (the delete log reads it by its key).</summary>
		private FactorItemBase() { }

		public FactorItemBase(long documentSerial, short fiscalYear, long productCode, long? productPropertyCode,
			string serialNumber, string expireDate, string trackingCode, string trackingDate,
			string productTrackingState, long unitCode, decimal qty, decimal? qtyInMainUnit, decimal sumPrice,
			decimal discount, decimal tax, decimal toll, long index, long? baseCode, long storeCode, string summary,
			long code, string productName, string modifierNames, string summeryRiz01, long currencyTypeCode,
			decimal currencyRate)
		{
			DocumentSerial = documentSerial;
			FiscalYear = fiscalYear;
			ProductCode = productCode;
			ProductPropertyCode = productPropertyCode;
			SerialNumber = serialNumber;
			ExpireDate = expireDate;
			TrackingCode = trackingCode;
			TrackingDate = trackingDate;
			ProductTrackingState = productTrackingState;
			UnitCode = unitCode;
			Qty = qty;
			QtyInMainUnit = qtyInMainUnit;
			SumPrice = sumPrice;
			Discount = discount;
			Tax = tax;
			Toll = toll;
			Index = index;
			BaseCode = baseCode;
			StoreCode = storeCode;
			Summary = summary;
			Code = code;
			ProductName = productName;
			ModifierNames = modifierNames;
			SummeryRiz01 = summeryRiz01;
			CurrencyTypeCode = currencyTypeCode;
			CurrencyRate = currencyRate;
		}

		[Key, Column("Code")]
		public long Code { get; set; }
		[Column("Factor_No")]
		public long DocumentSerial { get; private set; }
		[Column("SalMali")]
		public short FiscalYear { get; private set; }
		[Column("Code_kala")]
		public long ProductCode { get; private set; }
		[Column("CodePartProperty")]
		public long? ProductPropertyCode { get; private set; }
		[NotMapped]
		public string ProductName { get; private set; }
		[Column("SerialNo")]
		public string SerialNumber { get; private set; }
		public string ExpireDate { get; private set; }
		[Column("Active_No")]
		public string TrackingCode { get; private set; }
		[Column("Active_Date")]
		public string TrackingDate { get; private set; }
		[NotMapped]
		public string ProductTrackingState { get; private set; }
		[Column("Code_Unit")]
		public long UnitCode { get; private set; }
		public decimal Qty { get; private set; }
		[NotMapped]
		public decimal? QtyInMainUnit { get; private set; }
		/// <summary>
		/// Main units in one of this line's unit: QtyInMainUnit over Qty, or 1 when either is
		/// missing or zero.
		/// </summary>
		[NotMapped]
		public decimal UnitRatio => QtyInMainUnit is decimal main && main != 0 && Qty != 0
			? Math.Abs(main / Qty)
			: 1;
		[Column("SumMablagh")]
		public decimal SumPrice { get; private set; }
		[Column("Takhfif_Riz")]
		public decimal Discount { get; private set; }
		[Column("MablaghMaliyat")]
		public decimal Tax { get; private set; }
		[Column("MablaghAvarez")]
		public decimal Toll { get; private set; }
		[Column("GeymatTamamShodeh")]
		public decimal PrimeCost { get; set; }
		[Column("Radif")]
		public long Index { get; private set; }
		[Column("CodeRizMabna")]
		public long? BaseCode { get; private set; }
		[Column("Code_Anbar")]
		public long StoreCode { get; private set; }
		[Column("Tozihat")]
		public string Summary { get; private set; }
		public string SummeryRiz01 { get; private set; }
		[NotMapped]
		public string ModifierNames { get; private set; }
		[Column("CodeArz")]
		public long CurrencyTypeCode { get; private set; }
		[Column("Zarib_Arz")]
		public decimal CurrencyRate { get; private set; }
		public decimal? Weight { get; set; }
		public decimal? Volume { get; set; }

		[NotMapped]
		public IReadOnlyCollection<FactorItem_ModifierDetail> Modifiers => _modifiers;

		/// <summary>
		/// Sets the serial of the document this line belongs to, once the document has one.
		/// </summary>
		public void SetDocumentSerial(long documentSerial)
		{
			DocumentSerial = documentSerial;
		}

		public FactorItem_ModifierDetail AddModifier(short modifierDetailCode, decimal price)
		{
			var modifier = new FactorItem_ModifierDetail(modifierDetailCode, price);
			_modifiers.Add(modifier);
			return modifier;
		}
	}
}
