using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Base
{
	/// <summary>
	/// The header of a sale invoice or warehouse document (Factor) with its lines (RizFactor).
	/// A Serial of zero or less (or none) and a Number of zero or less let the stored procedure
	/// take the next ones on insert; the Serial is read back into the entity.
	/// </summary>
	[Table("Factor")]
	public partial class FactorHeaderBase
	{
		private readonly List<FactorItemBase> _items = new();

		/// <summary>
		/// Builds a new document as issued by issuserUserCode. The registration time is
		/// requestedRegistrationTime, or now when none is asked.
		/// </summary>
		public FactorHeaderBase(short fiscalYear, DateTime date, string time, int documentTypeCode, int stateInOut,
			long? serial, long? number, long currencyTypeCode, decimal currencyRate, long? correspondentCode,
			string correspondentTitle, string correspondentTel, string summary, string productDeliveryAddress,
			string deliveryAddress, short? shoppingCenterCode = null, long? correspondent2Code = null,
			long? referenceCode = null, int? posCashDeskCode = null, int issuserUserCode = 0, long? saleSystemCode = null,
			string deviceName = null, bool isQuantity = false, string registrationType = null, string taxPayersId = null,
			long? toStoreCode = null, short? orderingChannelCode = null, short? saleModelCode = null,
			DateTime? requestedRegistrationTime = null, decimal roundAmount = 0, decimal roundAmountBase = 0)
		{
			FiscalYear = fiscalYear;
			Date = date;
			Time = time;
			DocumentTypeCode = documentTypeCode;
			StateInOut = stateInOut;
			Serial = serial ?? 0;
			Number = number ?? 0;
			CurrencyTypeCode = currencyTypeCode;
			CurrencyRate = currencyRate;
			CorrespondentCode = correspondentCode;
			CorrespondentTitle = correspondentTitle;
			CorrespondentTel = correspondentTel;
			Summary = summary;
			ProductDeliveryAddress = productDeliveryAddress;
			DeliveryAddress = deliveryAddress;
			ShoppingCenterCode = shoppingCenterCode;
			Correspondent2Code = correspondent2Code;
			ReferenceCode = referenceCode;
			PosCashDeskCode = posCashDeskCode;
			IssuerUserCode = issuserUserCode;
			SaleSystemCode = saleSystemCode;
			DeviceName = deviceName;
			QtyRegistration = isQuantity;
			RegistrationType = registrationType;
			TaxPayersReferenceId = taxPayersId;
			ToStoreCode = toStoreCode;
			OrderingChannelCode = orderingChannelCode;
			SaleModelCode = saleModelCode;
			RegDate = requestedRegistrationTime ?? DateTime.Now;
			RoundAmount = roundAmount;
			RoundAmountBase = roundAmountBase;
		}

		/// <summary>
		/// Rebuilds a stored document for an edit made by issuerCode at issuanceDateTime.
		/// </summary>
		public FactorHeaderBase(long serial, short fiscalYear, int stateInOut, DateTime date, string time,
			long currencyTypeCode, decimal currencyRate, long? correspondentCode, long? referenceCode, long? number,
			bool isQtyRegistration, string summary, long? marketerCode, string productDeliveryAddress,
			string correspondentTitle, string correspondentTel, int issuerCode, DateTime issuanceDateTime,
			decimal roundAmount = 0, decimal roundAmountBase = 0)
		{
			Serial = serial;
			FiscalYear = fiscalYear;
			StateInOut = stateInOut;
			Date = date;
			Time = time;
			CurrencyTypeCode = currencyTypeCode;
			CurrencyRate = currencyRate;
			CorrespondentCode = correspondentCode;
			ReferenceCode = referenceCode;
			Number = number ?? 0;
			QtyRegistration = isQtyRegistration;
			Summary = summary;
			MarketerCode = marketerCode;
			ProductDeliveryAddress = productDeliveryAddress;
			CorrespondentTitle = correspondentTitle;
			CorrespondentTel = correspondentTel;
			EditorUserCode = issuerCode;
			EditDate = issuanceDateTime;
			RoundAmount = roundAmount;
			RoundAmountBase = roundAmountBase;
		}

		public long Serial { get; set; }
		public short FiscalYear { get; private set; }
		public long Number { get; private set; }
		public DateTime Date { get; private set; }
		public string Time { get; private set; }
		public int DocumentTypeCode { get; private set; }
		/// <summary>
		/// 1 for a document that brings goods in, -1 for one that takes them out; line quantities
		/// are stored with this sign.
		/// </summary>
		public int StateInOut { get; private set; }
		public long CurrencyTypeCode { get; private set; }
		public decimal CurrencyRate { get; private set; }
		public long? CorrespondentCode { get; private set; }
		public string CorrespondentTitle { get; private set; }
		public string CorrespondentTel { get; private set; }
		public long? Correspondent2Code { get; private set; }
		public long? MarketerCode { get; private set; }
		public string Summary { get; private set; }
		public string ProductDeliveryAddress { get; private set; }
		public string DeliveryAddress { get; private set; }
		public short? ShoppingCenterCode { get; private set; }
		public long? ReferenceCode { get; private set; }
		public int? PosCashDeskCode { get; private set; }
		public long? SettlementTypeCode { get; set; }
		public long? BranchCode { get; set; }
		public int IssuerUserCode { get; private set; }
		public long? SaleSystemCode { get; private set; }
		public string DeviceName { get; private set; }
		/// <summary>
		/// True for a quantity-only document, with no prices.
		/// </summary>
		public bool QtyRegistration { get; private set; }
		public string RegistrationType { get; private set; }
		/// <summary>
		/// The tax office id of the invoice this one refers to (for a return).
		/// </summary>
		public string TaxPayersReferenceId { get; private set; }
		public long? ToStoreCode { get; private set; }
		public short? OrderingChannelCode { get; private set; }
		public short? SaleModelCode { get; private set; }
		public DateTime RegDate { get; private set; }
		public decimal RoundAmount { get; private set; }
		public decimal RoundAmountBase { get; private set; }

		public int? EditorUserCode { get; private set; }
		public DateTime? EditDate { get; private set; }

		public IReadOnlyCollection<FactorItemBase> Items => _items;

		/// <summary>
		/// Adds a line to the document. Its quantity takes the document's StateInOut sign, and it
		/// carries the document's serial, fiscal year and currency. A code of zero or less (or
		/// none) makes it a new line.
		/// </summary>
		public FactorItemBase AddItem(long productCode, long? productPropertyCode, string serialNumber,
			string expireDate, string trackingCode, string trackingDate, string productTrackingState, long unitCode,
			decimal qty, decimal? qtyInMainUnit, decimal sumPrice, decimal discount, decimal tax, decimal toll,
			long index, long? baseCode, long storeCode, string summary, long? code = null, string productName = null,
			string modifierNames = null, string summeryRiz01 = null)
		{
			var item = new FactorItemBase(Serial, FiscalYear, productCode, productPropertyCode, serialNumber, expireDate,
				trackingCode, trackingDate, productTrackingState, unitCode, qty * StateInOut, qtyInMainUnit, sumPrice,
				discount, tax, toll, index, baseCode, storeCode, summary, code ?? 0, productName, modifierNames,
				summeryRiz01, CurrencyTypeCode, CurrencyRate);
			_items.Add(item);
			return item;
		}
	}
}
