/*
 * Carries poll answers. PollAnswerDto holds one submission and its details, and each detail names
 * a question and the chosen option. PollAnswerDetailParamDto is the input form, which has no
 * answer code.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Common.Poll;

public class PollAnswerDetailParamDto
{
    public int QuestionCode { get; set; }
    /// <summary>
    /// Declared as a byte, so an option index must lie between 0 and 255.
    /// </summary>
    public byte SelectedOption { get; set; }
}
public class PollAnswerDto
{
    public int Code { get; set; }
    public string? UserName { get; set; }
    public string? Summary { get; set; }
    public string? RegDateTimeFa { get; set; }
    public IEnumerable<PollAnswerDetailDto>? Details { get; set; }
    public byte PollHeaderCode { get; set; }
}

public class PollAnswerDetailDto
{
    public int QuestionCode { get; set; }
    public int AnswerCode { get; set; }
    public byte SelectedOption { get; set; }
}
