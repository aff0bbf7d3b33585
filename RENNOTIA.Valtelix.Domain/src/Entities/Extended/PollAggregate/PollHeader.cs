using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Extended.PollAggregate
{
	/// <summary>
	/// A poll (ValtelixPlusExtDbApp..Nz_PollTypes) as synced from the cloud service, with the lock
	/// it is assigned to and its questions. Dates are kept as the service sends them, as text.
	/// </summary>
	[Table("Nz_PollTypes")]
	public class PollHeader
	{
		private readonly List<PollQuestion> _questions = new();

		public PollHeader(byte code, string name, string fromDateFa, string toDateFa, bool isActive, string description)
		{
			Code = code;
			Name = name;
			FromDateFa = fromDateFa;
			ToDateFa = toDateFa;
			IsActive = isActive;
			Description = description;
		}

		public byte Code { get; private set; }
		public string Name { get; private set; }
		public string FromDateFa { get; private set; }
		public string ToDateFa { get; private set; }
		public bool IsActive { get; private set; }
		public string Description { get; private set; }

		public PollLock PollLock { get; private set; }
		public IReadOnlyCollection<PollQuestion> Questions => _questions;

		/// <summary>
		/// Assigns this poll to a lock; a later call replaces the assignment.
		/// </summary>
		public PollLock AddPollLock(int code, string lockId, string fromDateFa, string toDateFa, bool isActive)
		{
			PollLock = new PollLock(code, lockId, Code, fromDateFa, toDateFa, isActive);
			return PollLock;
		}

		public PollQuestion AddQuestion(int code, string name, byte index, string description, string options1,
			string options2, string options3, string options4, string options5, string options6)
		{
			var question = new PollQuestion(code, name, index, Code, description, options1, options2, options3,
				options4, options5, options6);
			_questions.Add(question);
			return question;
		}
	}
}
