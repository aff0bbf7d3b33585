using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Sale.ShoppingCenterAggregate
{
	/// <summary>
	/// A sale center (Sl_Centers) with the users linked to it. A Code of zero or less (or none)
	/// lets the repository take the next code on insert.
	/// </summary>
	[Table("Sl_Centers")]
	public class ShoppingCenter
	{
		private readonly List<ShoppingCenterUserLink> _userLinks = new();

		public ShoppingCenter(string name, short type, string summary, long detailAccountCode,
			IEnumerable<int> userCodes, short? code = null)
		{
			Code = code ?? 0;
			Name = name;
			Type = type;
			Summary = summary;
			DetailAccountCode = detailAccountCode;
			if (userCodes != null)
				foreach (var userCode in userCodes)
					_userLinks.Add(new ShoppingCenterUserLink(userCode));
		}

		public short Code { get; set; }
		public string Name { get; private set; }
		/// <summary>
		/// Stored in the State column.
		/// </summary>
		public short Type { get; private set; }
		public string Summary { get; private set; }
		public long DetailAccountCode { get; private set; }

		public IReadOnlyCollection<ShoppingCenterUserLink> UserLinks => _userLinks;
	}
}
