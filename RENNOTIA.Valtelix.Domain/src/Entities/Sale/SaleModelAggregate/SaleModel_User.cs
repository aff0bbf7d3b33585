using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Sale.SaleModelAggregate
{
	/// <summary>
	/// A user allowed to sell with a sale model.
	/// </summary>
	[Table("Sl_SaleModel_User")]
	public class SaleModel_User
	{
		public SaleModel_User(int userCode)
		{
			UserCode = userCode;
		}

		public int UserCode { get; private set; }
	}
}
