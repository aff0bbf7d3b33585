/*
 * Reads, writes and deletes cookies on the current request and response through
 * ContextManager.HttpContextAccessor. Values are Base64-encoded by default, so a cookie must be
 * read with the same encode flag it was written with.
 */
using Microsoft.AspNetCore.Http;

namespace Utils;

public class CookieManager
{
    /// <summary>
    /// Returns null when there is no request or the cookie is absent. With encode true, the stored
    /// value is decoded with FromEncodingBase64String.
    /// </summary>
    public static string? GetValue(string name, bool encode = true)
    {
        if (ContextManager.HttpContextAccessor.HttpContext is null || ContextManager.HttpContextAccessor.HttpContext.Request.Cookies.ContainsKey(name) == false)
            return null;

        if (encode == false)
            return ContextManager.HttpContextAccessor.HttpContext.Request.Cookies[name]!;
        return ContextManager.HttpContextAccessor.HttpContext.Request.Cookies[name]!.FromEncodingBase64String();
    }

    public static void SetValue(string name, string value, bool encode = true, DateTime? exp = null)
    {
        // The default lifetime is 30 days. Passing DateTime.MinValue leaves Expires null, which
        // makes a session cookie. Secure follows ContextManager.IsHttps.
        var _exp = exp ?? DateTime.Now.AddDays(30);

        var options = new CookieOptions
        {
            Expires = _exp != DateTime.MinValue ? new DateTimeOffset(_exp) : null,
            Secure = ContextManager.IsHttps,
            HttpOnly = true,
            SameSite = SameSiteMode.Lax
        };

        ContextManager.HttpContextAccessor.HttpContext?.Response.Cookies.Append(name, encode ? value.ToEncodingBase64String() : value, options);
    }

    public static void Remove(string name)
    {
        if (ContextManager.HttpContextAccessor.HttpContext != null)
        {
            ContextManager.HttpContextAccessor.HttpContext.Response.Cookies.Delete(name);
        }
    }
}
