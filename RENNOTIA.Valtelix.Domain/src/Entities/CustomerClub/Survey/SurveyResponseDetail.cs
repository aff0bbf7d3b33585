/*
 * Stores one question's answer within a survey response, linked to its parent response by
 * ServeyResponseId.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.CustomerClub.Survey
{
	[Table("Club_SurveyResponseDetail")]
	public class SurveyResponseDetail
	{
		public int Id { get; set; }
		public int ServeyResponseId { get; set; }
		public int QuestionId { get; set; }
		/// <summary>
		/// Null when no option is chosen for the answer; RatingValue may likewise be null.
		/// </summary>
		public int? QuestionOptionsId { get; set; }
		public string ResponseText { get; set; } = string.Empty;
		public byte? RatingValue { get; set; }
	}
}
