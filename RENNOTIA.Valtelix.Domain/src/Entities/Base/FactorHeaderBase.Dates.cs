using Utils;

namespace RENNOTIA.Valtelix.Domain.Entities.Base
{
	/// <summary>
	/// The dates of a document as the Factor table stores them, in the system calendar.
	/// </summary>
	public partial class FactorHeaderBase
	{
		/// <summary>
		/// The document date, as stored in DateF.
		/// </summary>
		public string DateFa => Date.GetSystemDate();
		/// <summary>
		/// The edit date and time, as stored in Date_Edit and EditTime; null for a document never
		/// edited.
		/// </summary>
		public string EditDateFa => EditDate?.GetSystemDate();
		public string EditTime => EditDate?.GetFullTime();
	}
}
