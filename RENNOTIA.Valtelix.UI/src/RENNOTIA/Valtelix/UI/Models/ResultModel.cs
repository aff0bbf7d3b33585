namespace RENNOTIA.Valtelix.UI.Models;

/// <summary>
/// Outcome of a save or login step: Result stays true until a step fails; the messages are
/// collected in the lists (ErrorMessage for the user, ErrorDescription for the cause, ErrorCode
/// for SQL error numbers, FinalMessage for what was done), and ReturnValue carries the code of what
/// was saved.
/// </summary>
public class ResultModel
{
    public bool Result { get; set; } = true;
    public List<string> ErrorMessage { get; set; } = [];
    public List<string> ErrorDescription { get; set; } = [];
    public List<int> ErrorCode { get; set; } = [];
    public List<string> FinalMessage { get; set; } = [];
    public string ReturnValue { get; set; }
}
