using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Sale.SaleModelAggregate
{
	/// <summary>
	/// A wallet a sale model may take payments from.
	/// </summary>
	[Table("Sl_SaleModel_Wallet")]
	public class SaleModel_Wallet
	{
		public SaleModel_Wallet(long walletCode)
		{
			WalletCode = walletCode;
		}

		public long WalletCode { get; private set; }
	}
}
