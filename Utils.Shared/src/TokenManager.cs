/*
 * Keeps login info as JSON in the X-User-Token request header. LoginInfo deserializes it, and
 * ChangeToken overwrites it for the rest of the request.
 */
using System.Text.Json;

namespace Utils;

public class TokenManager<T> where T : class
{
    public static T? LoginInfo
    {
        get
        {
            var token = ContextManager.UserToken;

            // A token that does not start with "{" yields null instead of being parsed.
            if (token.IsNotEmpty() && token!.StartsWith("{"))
                return JsonSerializer.Deserialize<T>(token);
            else
                return null;
        }
    }

    public static void ChangeToken(object loginInfo)
    {
        ContextManager.HttpContext.Request.Headers["X-User-Token"] = JsonSerializer.Serialize(loginInfo);
    }
}
