/*
 * Inputs for a survey result chart: group and service lists, the question id, optional survey,
 * group and sale model codes, a target id string and a date-time switch.
 */
using RENNOTIA.Valtelix.Application.Models;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey
{
    public class SurveyResultChartModelDto
    {
        public List<CodeNameModel> GroupsList { get; set; }
        public List<CodeNameModel> ServiceList { get; set; }
        public int QuestionId { get; set; }
        public int? SurveyIdId { get; set; }
        public string TargetId { get; set; }
        public int? GroupId { get; set; }
        public int? SaleModelCode { get; set; }
        public bool AllowGetDateTime { get; set; }
    }
}
