/*
 * Input for the first survey step: name, dates as local strings, active flag, description and
 * chosen question ids. QuestionIds has no initializer, so it is null until set.
 */
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey
{
    public class SurveyStep1Dto
    {
        public int Id { get; set; }
        public string SurveyName { get; set; }

        public string StartDateLocal { get; set; }
        public string EndDateLocal { get; set; }
        public bool IsActive { get; set; }

        public string Description { get; set; }

        public List<int> QuestionIds { get; set; }
    }
}
