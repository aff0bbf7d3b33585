using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using RENNOTIA.Valtelix.Application.Models;

namespace Utils;

/// <summary>
/// Provides static access to ASP.NET Core request context and current user information.
/// </summary>
public static class ContextManager
{
    /// <summary>
    /// Gets the current active HTTP context from the service container.
    /// </summary>
    public static HttpContext HttpContext => Services.ServiceProvider.GetService<IHttpContextAccessor>().HttpContext;

    /// <summary>
    /// Gets the currently logged-in user's information.
    /// </summary>
    public static LoginInfoModel LoginInfo => HttpContext.User.GetLoginInfo();
}
