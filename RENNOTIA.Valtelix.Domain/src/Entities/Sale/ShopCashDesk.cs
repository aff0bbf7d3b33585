using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Sale
{
	/// <summary>
	/// A shop cash desk opened by a user (Sl_PosSystemOpenClose). It opens now, with its initial
	/// balance, and is not closed; Code is the identity given on insert.
	/// </summary>
	[Table("Sl_PosSystemOpenClose")]
	public class ShopCashDesk
	{
		public ShopCashDesk(long storeCode, short? shoppingCenterCode, decimal initialBalance, string summary,
			short fiscalYear, int userCode)
		{
			StoreCode = storeCode;
			ShoppingCenterCode = shoppingCenterCode;
			InitialBalance = initialBalance;
			Summary = summary;
			FiscalYear = fiscalYear;
			UserCode = userCode;
			OpenDate = DateTime.Now;
		}

		public long Code { get; set; }
		public long StoreCode { get; private set; }
		public short? ShoppingCenterCode { get; private set; }
		public decimal InitialBalance { get; private set; }
		public string Summary { get; private set; }
		public short FiscalYear { get; private set; }
		public int UserCode { get; private set; }
		public DateTime OpenDate { get; private set; }
	}
}
