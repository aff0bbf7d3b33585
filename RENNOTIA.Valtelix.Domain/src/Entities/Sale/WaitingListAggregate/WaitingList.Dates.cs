using Utils;

namespace RENNOTIA.Valtelix.Domain.Entities.Sale.WaitingListAggregate
{
	/// <summary>
	/// The date of a waiting list as the ReserveHeader table stores it.
	/// </summary>
	public partial class WaitingList
	{
		/// <summary>
		/// The date in the system calendar, as stored in DateLocal; null without a date.
		/// </summary>
		public string DateFa => Date?.GetSystemDate();
	}
}
