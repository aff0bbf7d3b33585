/*
 * Configures one way of selling: the document types and cash desk it uses, the service charge, the
 * cash limit, the allowed payment ways, seven price-list switches, and the users, card readers and
 * wallets linked to it. The constructor fixes the scalar settings, and private setters keep them
 * fixed afterwards. The three link lists start empty and only grow through the Add methods. Code
 * alone stays publicly settable.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Sale.SaleModelAggregate
{
	/// <summary>
	/// A sale model (Sl_SaleModel): the document types, cash desk and center a sale uses, the
	/// payment ways it allows and the price lists it offers, with the users, card readers and
	/// wallets linked to it. Code is given by the repository on insert.
	/// </summary>
	[Table("Sl_SaleModel")]
	public class SaleModel
	{
		/// <summary>
		/// The lists are created with the object and never replaced, so the read-only views below
		/// always point at these same instances.
		/// </summary>
		private readonly List<SaleModel_User> _users = new();
		private readonly List<SaleModel_Pos> _poses = new();
		private readonly List<SaleModel_Wallet> _wallets = new();

		/// <summary>
		/// code defaults to 0, so a new model can be built without one. Every other value,
		/// including the seven price-list flags, must be passed.
		/// </summary>
		public SaleModel(string name, int documentTypeCode, int? cashDeskCode, short? shoppingCenterCode,
			int? reserveDocumentTypeCode, bool hasServiceCharge, decimal? serviceChargeAmount,
			bool serviceChargeIsPercent, decimal? maxCashAmount, bool canPayByCash, bool canPayByPos,
			bool canPayByGateway, bool canPayByWallet, bool canPayByDebit, bool hasPriceList0,
			bool hasPriceList1, bool hasPriceList2, bool hasPriceList3, bool hasPriceList4,
			bool hasPriceList5, bool hasPriceList6, bool hasTrackingCode, bool isAllPos, bool isAllUser,
			short code = 0)
		{
			Code = code;
			Name = name;
			DocumentTypeCode = documentTypeCode;
			CashDeskCode = cashDeskCode;
			ShoppingCenterCode = shoppingCenterCode;
			ReserveDocumentTypeCode = reserveDocumentTypeCode;
			HasServiceCharge = hasServiceCharge;
			ServiceChargeAmount = serviceChargeAmount;
			ServiceChargeIsPercent = serviceChargeIsPercent;
			MaxCashAmount = maxCashAmount;
			CanPayByCash = canPayByCash;
			CanPayByPos = canPayByPos;
			CanPayByGateway = canPayByGateway;
			CanPayByWallet = canPayByWallet;
			CanPayByDebit = canPayByDebit;
			HasPriceList0 = hasPriceList0;
			HasPriceList1 = hasPriceList1;
			HasPriceList2 = hasPriceList2;
			HasPriceList3 = hasPriceList3;
			HasPriceList4 = hasPriceList4;
			HasPriceList5 = hasPriceList5;
			HasPriceList6 = hasPriceList6;
			HasTrackingCode = hasTrackingCode;
			IsAllPos = isAllPos;
			IsAllUser = isAllUser;
		}

		/// <summary>
		/// This is the only public setter, so Code can be changed from 0 after construction.
		/// </summary>
		public short Code { get; set; }
		public string Name { get; private set; }
		public int DocumentTypeCode { get; private set; }
		public int? CashDeskCode { get; private set; }
		public short? ShoppingCenterCode { get; private set; }
		public int? ReserveDocumentTypeCode { get; private set; }
		public bool HasServiceCharge { get; private set; }
		/// <summary>
		/// ServiceChargeAmount may be null even when HasServiceCharge is true, because the
		/// constructor does not check the two against each other.
		/// </summary>
		public decimal? ServiceChargeAmount { get; private set; }
		public bool ServiceChargeIsPercent { get; private set; }
		public decimal? MaxCashAmount { get; private set; }
		public bool CanPayByCash { get; private set; }
		public bool CanPayByPos { get; private set; }
		public bool CanPayByGateway { get; private set; }
		public bool CanPayByWallet { get; private set; }
		public bool CanPayByDebit { get; private set; }
		public bool HasPriceList0 { get; private set; }
		public bool HasPriceList1 { get; private set; }
		public bool HasPriceList2 { get; private set; }
		public bool HasPriceList3 { get; private set; }
		public bool HasPriceList4 { get; private set; }
		public bool HasPriceList5 { get; private set; }
		public bool HasPriceList6 { get; private set; }
		/// <summary>
		/// Stored in the HasPager column.
		/// </summary>
		public bool HasTrackingCode { get; private set; }
		/// <summary>
		/// IsAllPos and IsAllUser are stored independently of the Poses and Users lists. Nothing
		/// here clears the lists when a flag is true.
		/// </summary>
		public bool IsAllPos { get; private set; }
		public bool IsAllUser { get; private set; }

		/// <summary>
		/// Each view returns the list itself typed as read-only, so it reflects later Add calls.
		/// </summary>
		public IReadOnlyCollection<SaleModel_User> Users => _users;
		public IReadOnlyCollection<SaleModel_Pos> Poses => _poses;
		public IReadOnlyCollection<SaleModel_Wallet> Wallets => _wallets;

		/// <summary>
		/// Each call appends a new link with no duplicate check. For example, calling AddUser(5)
		/// twice leaves two entries for user 5.
		/// </summary>
		public void AddUser(int userCode) => _users.Add(new SaleModel_User(userCode));
		public void AddPos(long posCode) => _poses.Add(new SaleModel_Pos(posCode));
		public void AddWallet(long walletCode) => _wallets.Add(new SaleModel_Wallet(walletCode));
	}
}
