using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Sale.ShoppingCenterAggregate
{
	/// <summary>
	/// A user allowed to work in a sale center.
	/// </summary>
	[Table("Sl_linkSL_Centers_User")]
	public class ShoppingCenterUserLink
	{
		public ShoppingCenterUserLink(int userCode)
		{
			UserCode = userCode;
		}

		public int UserCode { get; private set; }
	}
}
