using System.ComponentModel.DataAnnotations.Schema;
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;

namespace RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyAggregate;

/// <summary>
/// A survey question, stored in Club_Question; Rating says how it is answered (stars, numbers,
/// options, text). Options are its choices, stored in Club_QuestionOptions.
/// </summary>
[Table("Club_Question")]
public class Question
{
    public int Id { get; set; }
    public string QuestionTitle { get; set; } = null!;
    public string? QuestionText { get; set; }
    public bool IsMultiSelect { get; set; }
    public RatingType Rating { get; set; }
    public bool IsRequired { get; set; }
    public int? AnswerMaxLength { get; set; }
    public int? AnswerMinLength { get; set; }
    public List<QuestionOption> Options { get; set; } = [];

    public Question()
    {
    }

    public Question(string questionTitle, string? questionText, bool isMultiSelect, RatingType rating, bool isRequired,
        int? answerMaxLength, int? answerMinLength)
    {
        QuestionTitle = questionTitle;
        QuestionText = questionText;
        IsMultiSelect = isMultiSelect;
        Rating = rating;
        IsRequired = isRequired;
        AnswerMaxLength = answerMaxLength;
        AnswerMinLength = answerMinLength;
    }

    /// <summary>
    /// Adds a choice; an id of 0 is a new choice, any other id a stored one.
    /// </summary>
    public void AddOption(string text, int id, int orderNo)
    {
        Options.Add(new QuestionOption { Id = id, QuestionId = Id, Text = text, OrderNo = orderNo });
    }
}
