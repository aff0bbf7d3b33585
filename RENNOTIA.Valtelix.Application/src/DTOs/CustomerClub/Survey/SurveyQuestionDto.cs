/*
 * Links a survey to a question by their ids and can also carry the full QuestionDto.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey
{
    public class SurveyQuestionDto
    {
        public int Id { get; set; }

        public int SurveyInfoId { get; set; }

        public int QuestionId { get; set; }

        public QuestionDto Questions { get; set; }
    }
}
