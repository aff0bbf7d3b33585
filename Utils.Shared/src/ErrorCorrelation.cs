/*
 * Produces one error correlation id per request and caches it in HttpContext.Items, so every error
 * logged during a request shares the same id.
 */
using System;
using Microsoft.AspNetCore.Http;

namespace Utils;

public class ErrorCorrelation
{
    private const string ItemKey = "CorrelationId";
    private readonly IHttpContextAccessor _httpContextAccessor;
    public ErrorCorrelation(IHttpContextAccessor httpContextAccessor)
    {
        _httpContextAccessor = httpContextAccessor;
    }

    /// <summary>
    /// دریافت کد رخداد خطا در صورتی که کد رخداد خطا وجود نداشته باشد به صورت خودکار ایجاد می گردد
    /// </summary>
    public string GetOrCreate(HttpContext? httpContext = null)
    {
        // Falls back to the accessor's context when none is passed. If neither exists, a new id is
        // returned on each call and nothing is cached.
        if (httpContext is null)
        {
            httpContext = _httpContextAccessor.HttpContext;
        }

        // store once per request
        if (httpContext?.Items[ItemKey] is string existing && string.IsNullOrWhiteSpace(existing) == false)
        {
            return existing;
        }

        var id = Create();

        if (httpContext != null)
        {
            httpContext.Items[ItemKey] = id;
        }

        return id;
    }


    /// <summary>
    /// ایجاد کد رخداد خطا
    /// </summary>
    public static string Create()
    {
        // The id is "E-", then the local date as eight digits, a dash, the time as six digits, a
        // dash, and the first six hex characters of a new GUID in upper case.
        return $"E-{DateTime.Now:yyyyMMdd-HHmmss}-{Guid.NewGuid().ToString("N")[..6].ToUpperInvariant()}";
    }
}
