using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Extended.PollAggregate
{
	/// <summary>
	/// The assignment of a poll to a lock (ValtelixPlusExtDbApp..Nz_PollOrder) for a period.
	/// </summary>
	[Table("Nz_PollOrder")]
	public class PollLock
	{
		public PollLock(int code, string lockId, byte headerCode, string fromDateFa, string toDateFa, bool isActive)
		{
			Code = code;
			LockId = lockId;
			HeaderCode = headerCode;
			FromDateFa = fromDateFa;
			ToDateFa = toDateFa;
			IsActive = isActive;
		}

		public int Code { get; private set; }
		/// <summary>
		/// Stored in the Sh1Id column.
		/// </summary>
		public string LockId { get; private set; }
		public byte HeaderCode { get; private set; }
		public string FromDateFa { get; private set; }
		public string ToDateFa { get; private set; }
		public bool IsActive { get; private set; }
	}
}
