namespace RENNOTIA.Valtelix.Application.DTOs.AI.Valtelix;
/// <summary>
/// A message with its identifier. MessageId is a Guid, so a payload without it deserializes to
/// Guid.Empty rather than null.
/// </summary>
public class AIValtelixFaqDto
{
    /// <summary>
    /// متن پیام
    /// </summary>
    public string Message { get; set; }
    /// <summary>
    /// شماره پیام
    /// </summary>
    public Guid MessageId { get; set; }
}
