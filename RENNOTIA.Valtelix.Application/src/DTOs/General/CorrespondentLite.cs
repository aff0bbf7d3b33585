/*
 * Holds a correspondent's name, summary, mobile number and email as strings, each null until set.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.General;

public class CorrespondentLite
{
    public string CorrespondentName { get; set; }
    public string Summary { get; set; }
    public string MobileNo { get; set; }
    public string Email { get; set; }
}
