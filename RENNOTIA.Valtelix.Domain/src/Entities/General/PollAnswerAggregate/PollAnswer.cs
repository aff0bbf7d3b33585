using System.ComponentModel.DataAnnotations.Schema;
using Utils;

namespace RENNOTIA.Valtelix.Domain.Entities.General.PollAnswerAggregate
{
    /// <summary>
    /// A user's answer to a poll, stored in NZ_Answer (NameUser, Tozihat, RegDateTime, CodeType,
    /// IsSent) with one PollAnswerDetail row per answered question in NZ_AnswerDetail. The
    /// repository assigns Code on insert; the answer starts as not yet sent.
    /// </summary>
    [Table("NZ_Answer")]
    public class PollAnswer
    {
        private readonly List<PollAnswerDetail> _details = new();

        public PollAnswer(byte pollHeaderCode, string userName, string? summary)
        {
            PollHeaderCode = pollHeaderCode;
            UserName = userName;
            Summary = summary;
            RegDateTimeFa = DateTime.Now.GetSystemDateTime();
            IsSent = false;
        }

        public int Code { get; set; }
        public string UserName { get; private set; }
        public string? Summary { get; private set; }
        /// <summary>
        /// The registration date and time in the system calendar, as stored in RegDateTime.
        /// </summary>
        public string RegDateTimeFa { get; private set; }
        /// <summary>
        /// The poll answered, stored in CodeType.
        /// </summary>
        public byte PollHeaderCode { get; private set; }
        public bool IsSent { get; private set; }
        public IReadOnlyCollection<PollAnswerDetail> Details => _details;

        /// <summary>
        /// Adds the chosen option of one question.
        /// </summary>
        public void AddDetail(int questionCode, byte selectedOption)
        {
            _details.Add(new PollAnswerDetail(questionCode, selectedOption));
        }
    }
}
