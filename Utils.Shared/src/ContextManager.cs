/*
 * Holds process-wide static settings and gives static access to the current HTTP request through
 * HttpContextAccessor, which must be assigned before any request-related member is used. The user
 * token lives in the X-User-Token request header: TokenManager rewrites it and RemoveUserToken
 * deletes it. The URL helpers build paths from the request's scheme, host and path base. The
 * StringBuilder properties keep per-request script and style buffers in HttpContext.Items, created
 * on first read, so everything written during one request appends to the same instance.
 */
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Shared.Common.Enums;
using RENNOTIA.Shared.Common.Models;

namespace Utils;

public class ContextManager
{
    /// <summary>
    /// اتصال بصورت امن مي باشد يا خير
    /// </summary>
    public static bool IsHttps { get; set; }

    /// <summary>
    /// تنظيم شده تا کلاينت در فضاي ابري قرار دارد يا خير
    /// </summary>
    public static bool IsCloud { get; set; }

    public static bool IsRecordLog { get; set; }

    public static IHttpContextAccessor HttpContextAccessor { get; set; } = default!;
    /// <summary>
    /// Null when there is no active request; the null-forgiving operator only silences the
    /// compiler, so callers must still check.
    /// </summary>
    public static HttpContext HttpContext => HttpContextAccessor?.HttpContext!;
    public static string WebRootPath { get; set; } = default!;
    public static string ContentRootPath { get; set; } = default!;

    public static CaptchaType CaptchaType { get; set; }
    /// <summary>
    /// Reads the session key "CaptchaImageText" followed by id, so several captchas in one session
    /// are told apart by id. Returns null when there is no request.
    /// </summary>
    public static string? CaptchaImageText(string id = "") => HttpContext?.Session.GetString("CaptchaImageText" + id);
    public static PasswordPolicyLevelModel PasswordPolicyLevel { get; set; } = default!;
    public static PasswordPolicyModel PasswordPolicy { get; set; } = default!;
    public static UploadFilePolicyModel UploadFilePolicy { get; set; } = default!;

    /// <summary>
    /// Returns the header value only when the header exists and is non-empty after ToStringEmpty;
    /// otherwise it returns null.
    /// </summary>
    public static string? UserToken
    {
        get
        {
            if (HttpContextAccessor?.HttpContext?.Request.Headers is not null && HttpContextAccessor.HttpContext.Request.Headers.ContainsKey("X-User-Token") && HttpContextAccessor.HttpContext.Request.Headers["X-User-Token"].ToStringEmpty().IsNotEmpty())
                return HttpContextAccessor.HttpContext.Request.Headers["X-User-Token"].ToStringEmpty();
            return null;
        }
    }

    /// <summary>
    /// Removes the header from the incoming request, so later reads of UserToken and
    /// TokenManager.LoginInfo in the same request get null. The response is not touched.
    /// </summary>
    public static void RemoveUserToken()
    {
        if (UserToken.IsNotEmpty())
            HttpContextAccessor?.HttpContext?.Request.Headers.Remove("X-User-Token");
    }


    /// <summary>
    /// Only the request path is returned, without the path base or query string.
    /// </summary>
    public static string CurrentUrl => (HttpContextAccessor.HttpContext?.Request).Path.ToStringEmpty();
    public static string BaseUrlAddress
    {
        get
        {
            var request = HttpContextAccessor.HttpContext?.Request;
            return request?.Scheme.ToStringEmpty() + "://" + request?.Host.Value + request?.PathBase.ToStringEmpty();
        }
    }

    /// <summary>
    /// Makes sure the result ends with a slash: /app becomes /app/, and /app/ is kept as it is.
    /// </summary>
    public static string GetRootUrl => HttpContextAccessor.HttpContext?.Request!.PathBase.Value.ToStringEmpty() is var url && url!.EndsWith("/") ? url : url + "/";

    public static string? GetQuery(string param)
    {
        // Returns null only when there is no current request; otherwise the query values for param
        // are passed through ToStringEmpty.
        return HttpContext?.Request.Query[param].ToStringEmpty();
    }

    #region Tools

    #region JavaScript-CSS

    /// <summary>
    /// Creates this request's buffer on first read, and the setter replaces it. The null check
    /// before Items.Add matters because Add throws when the key is already present.
    /// </summary>
    public static StringBuilder ScriptBuilder
    {
        get
        {
            if (HttpContextAccessor.HttpContext?.Items["ScriptBuilder"] is null)
            {
                HttpContextAccessor.HttpContext?.Items.Add("ScriptBuilder", new StringBuilder());
            }
            return (StringBuilder)HttpContextAccessor?.HttpContext?.Items["ScriptBuilder"]!;
        }
        set
        {
            HttpContextAccessor.HttpContext!.Items["ScriptBuilder"] = value;
        }
    }

    /// <summary>
    /// Uses the same lazy per-request buffer pattern as ScriptBuilder, under its own Items key.
    /// </summary>
    public static StringBuilder PartialModuleScriptBuilder
    {
        get
        {
            if (HttpContextAccessor.HttpContext?.Items["PartialModuleScriptBuilder"] is null)
            {
                HttpContextAccessor.HttpContext?.Items.Add("PartialModuleScriptBuilder", new StringBuilder());
            }
            return (StringBuilder)HttpContextAccessor?.HttpContext?.Items["PartialModuleScriptBuilder"]!;
        }
        set
        {
            HttpContextAccessor.HttpContext!.Items["PartialModuleScriptBuilder"] = value;
        }
    }

    /// <summary>
    /// Uses the same lazy per-request pattern, with a separate key so partial scripts stay apart
    /// from the other buffers.
    /// </summary>
    public static StringBuilder PartialScriptBuilder
    {
        get
        {
            if (HttpContextAccessor.HttpContext?.Items["PartialScriptBuilder"] is null)
            {
                HttpContextAccessor.HttpContext?.Items.Add("PartialScriptBuilder", new StringBuilder());
            }
            return (StringBuilder)HttpContextAccessor?.HttpContext?.Items["PartialScriptBuilder"]!;
        }
        set
        {
            HttpContextAccessor.HttpContext!.Items["PartialScriptBuilder"] = value;
        }
    }

    /// <summary>
    /// Uses the same lazy per-request pattern, for style content.
    /// </summary>
    public static StringBuilder PartialStyleBuilder
    {
        get
        {
            if (HttpContextAccessor.HttpContext?.Items["PartialStyleBuilder"] is null)
            {
                HttpContextAccessor.HttpContext?.Items.Add("PartialStyleBuilder", new StringBuilder());
            }
            return (StringBuilder)HttpContextAccessor?.HttpContext?.Items["PartialStyleBuilder"]!;
        }
        set
        {
            HttpContextAccessor.HttpContext!.Items["PartialStyleBuilder"] = value;
        }
    }

    /// <summary>
    /// Uses the same lazy per-request pattern, for linked styles, under its own key.
    /// </summary>
    public static StringBuilder PartialLinkedStyleBuilder
    {
        get
        {
            if (HttpContextAccessor.HttpContext?.Items["PartialLinkedStyleBuilder"] is null)
            {
                HttpContextAccessor.HttpContext?.Items.Add("PartialLinkedStyleBuilder", new StringBuilder());
            }
            return (StringBuilder)HttpContextAccessor?.HttpContext?.Items["PartialLinkedStyleBuilder"]!;
        }
        set
        {
            HttpContextAccessor.HttpContext!.Items["PartialLinkedStyleBuilder"] = value;
        }
    }

    #endregion

    #endregion
}
