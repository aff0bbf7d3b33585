namespace RENNOTIA.Valtelix.Application.DTOs.General.UserTask;

/// <summary>
/// The customer fields an event record carries. When a task names no destination
/// correspondent, the event handler reads the record's mobile number and e-mail under these
/// property names.
/// </summary>
public class Customer
{
    public string CorrespondentMobileNo { get; set; }
    public string CorrespondentEmail { get; set; }
}
