namespace RENNOTIA.Valtelix.Application.Exceptions
{
    /// <summary>
    /// Exception type for app specific exceptions
    /// </summary>
    public class LoginException(string message) : System.Exception(message) { }
}
