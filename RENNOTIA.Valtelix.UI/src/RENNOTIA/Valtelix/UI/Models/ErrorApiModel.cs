/*
 * Error payload with an ErrorCode, a Message, an optional Description and untyped Data. The
 * parameterless constructor leaves all four null.
 */
namespace RENNOTIA.Valtelix.UI.Models;

public class ErrorApiModel
{
    public ErrorApiModel()
    {

    }

    /// <summary>
    /// Description may be omitted and then stays null, and Data is never set by this constructor.
    /// </summary>
    public ErrorApiModel(string errorCode, string message, string description = null)
    {
        ErrorCode = errorCode;
        Message = message;
        Description = description;
    }

    public string ErrorCode { get; set; }
    public object Data { get; set; }
    public string Message { get; set; }
    public string Description { get; set; }
}
