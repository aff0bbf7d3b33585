/*
 * One option of a question, linked by QuestionId and carrying an order number.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey
{
    public class QuestionOptionDto
    {
        public int Id { get; set; }
        public int QuestionId { get; set; }
        public string Text { get; set; }
        public int OrderNo { get; set; }
    }
}
