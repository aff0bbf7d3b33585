using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey
{
    // کلاس برای ذخیره پاسخ فعلی یک کاربر به یک سوال خاص
    public class UserSurveyAnswersDto
    {
        public int QuestionId { get; set; }
        public IEnumerable<int> Answer { get; set; } // برای سوالات چندگزینهای، لیستی از شناسهها
        public string AnswerText { get; set; } // برای سوالات تشریحی
    }
}
