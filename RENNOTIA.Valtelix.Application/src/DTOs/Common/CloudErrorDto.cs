/*
 * Records one logged error with its text, message, creation time, sender name, mobile number and
 * an optional pre-factor id.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Common;
public class CloudErrorDto
{
    public DateTime CreatedDate { get; set; }
    public string ErrorText { get; set; } = null!;
    public string Message { get; set; } = null!;
    public long? PreFactorId { get; set; }
    public string? Name { get; set; } = null!;
    public string MobileNo { get; set; } = null!;
}
