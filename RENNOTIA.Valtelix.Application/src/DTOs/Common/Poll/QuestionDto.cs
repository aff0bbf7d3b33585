namespace RENNOTIA.Valtelix.Application.DTOs.Common.Poll;

/// <summary>
/// One question of a poll, in its order (Index), with up to six options.
/// </summary>
public class QuestionDto
{
    public int Code { get; set; }
    public string Name { get; set; }
    public byte Index { get; set; }
    public byte HeaderCode { get; set; }
    public string Description { get; set; }
    public string Options1 { get; set; }
    public string Options2 { get; set; }
    public string Options3 { get; set; }
    public string Options4 { get; set; }
    public string Options5 { get; set; }
    public string Options6 { get; set; }
}
