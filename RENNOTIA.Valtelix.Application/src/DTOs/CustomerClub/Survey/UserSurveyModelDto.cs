/*
 * Holds one user's survey session: database and session identifiers, the questions, the answers,
 * the messages and the timing. Setting CurrentQuestionNumber also sets CurrentQuestion, whose
 * setter is private. Replacing SurveyQuestions later does not refresh CurrentQuestion until the
 * number is set again.
 */
using System;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey
{
    public class UserSurveyModelDto
    {
        public bool IsCloud { get; set; }

        public int DatabaseIndex { get; set; }

        public string DataBaseName { get; set; }

        public string LockSerial { get; set; }

        public string SessionId { get; set; }

        public bool IsAllowedUser { get; set; }

        public int SurveyId { get; set; }

        public string SurveyName { get; set; }

        public long UserCode { get; set; }

        public List<QuestionDto> SurveyQuestions { get; set; } = new List<QuestionDto>();

        public UserSurveyAnswersDto CurrentUserAnswer { get; set; }

        public string WelcomeMessage { get; set; }

        public string GoodByeMessage { get; set; }


        private int _currentQuestionNumber = -1; // مقدار پیشفرض برای وضعیت اولیه نظرسنجی (قبل از شروع سوال اول)
        public int CurrentQuestionNumber
        {
            get => _currentQuestionNumber;
            set
            {
                _currentQuestionNumber = value;
                // With five questions, index 2 selects the third question. Index -1, index 5 or a
                // null list leave CurrentQuestion null, while the number itself is still stored
                // even when it is out of range.
                if (SurveyQuestions != null && value >= 0 && value < SurveyQuestions.Count)
                {
                    CurrentQuestion = SurveyQuestions[value];
                }
                else
                {
                    CurrentQuestion = null; // اگر شماره سوال معتبر نباشد، CurrentQuestion را null می‌کنیم
                }
            }
        }

        public QuestionDto CurrentQuestion { get; private set; }
        public List<UserSurveyAnswersDto> UserAnswers { get; set; } = new List<UserSurveyAnswersDto>();

        /// <summary>
        /// Throws if SurveyQuestions has been set to null.
        /// </summary>
        public int TotalQuestion => SurveyQuestions.Count;

        public DateTime? StartTime { get; set; }

        public DateTime? EndTime { get; set; }

        public long? SerialFactor { get; set; }

        public short? FiscalYear { get; set; }

        public string CompanyImage { get; set; }
    }
}
