/*
 * A per-question result, with option percentages and option texts held as two lists that both
 * start empty. Rating carries Attribute.Ignore.
 */
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

namespace RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;

public class SurveyResponseModelDto
{
    public int SurveyInfoId { get; set; }
    public int QuestionId { get; set; }
    public string QuestionText { get; set; }

    [Attribute.Ignore]
    public RatingType Rating { get; set; }
    public List<decimal> OptionPercent { get; set; } = new();
    public List<string> OptionText { get; set; } = new();
}
