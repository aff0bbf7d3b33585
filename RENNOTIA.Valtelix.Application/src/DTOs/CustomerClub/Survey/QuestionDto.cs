/*
 * Describes a survey question: its text, rating type name, answer length bounds, required flag and
 * options. IsMultiSelect and Rating carry Attribute.Ignore.
 */
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;

public class QuestionDto
{
    public int SurveyInfoId { get; set; }
    public int Id { get; set; }

    public string QuestionTitle { get; set; }

    public string RatingTypeName { get; set; }
    public string QuestionText { get; set; }

    public int? AnswerMaxLength { get; set; }

    public int? AnswerMinLength { get; set; }

    [Attribute.Ignore]
    public bool IsMultiSelect { get; set; }


    [Attribute.Ignore]
    public RatingType Rating { get; set; }

    public bool IsRequired { get; set; }

    public DateTime AnswerDateStart { get; set; }
    public string AnswerDateStartLocal { get; set; }

    /// <summary>
    /// Defaults to an empty list rather than null.
    /// </summary>
    public List<QuestionOptionDto> Options { get; set; } =[];
}
