/*
 * Times each request through the rest of the pipeline and writes a slow-request entry through
 * FileLogger.LogError when it takes longer than one second.
 */
using System.Diagnostics;
using Microsoft.AspNetCore.Http;

using RENNOTIA.Valtelix.Application.Utils;

namespace RENNOTIA.Valtelix.Application.Middleware
{

    public class RequestTimingMiddleware
    {
        private readonly RequestDelegate _next;
        private readonly long _thresholdMs = 1000; // 1 second

        public RequestTimingMiddleware(RequestDelegate next)
        {
            _next = next;
        }
        public async Task InvokeAsync(HttpContext context)
        {
            var sw = Stopwatch.StartNew();

            // If the downstream delegate throws, nothing here catches it, so that request is
            // neither timed nor logged.
            await _next(context);

            sw.Stop();

            var elapsedMs = sw.ElapsedMilliseconds;
            // The comparison is strict: a request of exactly 1000 ms is not reported.
            if (elapsedMs > _thresholdMs)
            {
                var method = context.Request.Method;
                var path = context.Request.Path;
                FileLogger.LogError($"⚠️ Slow request detected: [{method}] {path} took {elapsedMs} ms");
            }
        }
    }
}
