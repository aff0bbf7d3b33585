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

		public long Code { get; set; }
		public long DocumentSerial { get; private set; }
		public short FiscalYear { get; private set; }
		public long ProductCode { get; private set; }
		public long? ProductPropertyCode { get; private set; }
		public string ProductName { get; private set; }
		public string SerialNumber { get; private set; }
		public string ExpireDate { get; private set; }
		public string TrackingCode { get; private set; }
		public string TrackingDate { get; private set; }
		public string ProductTrackingState { get; private set; }
		public long UnitCode { get; private set; }
		public decimal Qty { get; private set; }
		public decimal? QtyInMainUnit { get; private set; }
		/// <summary>
		/// Main units in one of this line's unit: QtyInMainUnit over Qty, or 1 when either is
		/// missing or zero.
		/// </summary>
		public decimal UnitRatio => QtyInMainUnit is decimal main && main != 0 && Qty != 0
			? Math.Abs(main / Qty)
			: 1;
		public decimal SumPrice { get; private set; }
		public decimal Discount { get; private set; }
		public decimal Tax { get; private set; }
		public decimal Toll { get; private set; }
		public decimal PrimeCost { get; set; }
		public long Index { get; private set; }
		public long? BaseCode { get; private set; }
		public long StoreCode { get; private set; }
		public string Summary { get; private set; }
		public string SummeryRiz01 { get; private set; }
		public string ModifierNames { get; private set; }
		public long CurrencyTypeCode { get; private set; }
		public decimal CurrencyRate { get; private set; }
		public decimal? Weight { get; set; }
		public decimal? Volume { get; set; }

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
