using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.General.PollAnswerAggregate
{
    /// <summary>
    /// The chosen option of one question of a poll answer, stored in NZ_AnswerDetail (CodeQuestion,
    /// OptionSel); the answer's code (CodeAnswer) is given by the repository when it is stored.
    /// </summary>
    [Table("NZ_AnswerDetail")]
    public class PollAnswerDetail
    {
        public PollAnswerDetail(int questionCode, byte selectedOption)
        {
            QuestionCode = questionCode;
            SelectedOption = selectedOption;
        }

        public int QuestionCode { get; private set; }
        public byte SelectedOption { get; private set; }
    }
}
