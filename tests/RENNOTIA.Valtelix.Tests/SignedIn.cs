using System.Text.Json;
using MediatR;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using RENNOTIA.Valtelix.Application.DTOs.Extended;
using RENNOTIA.Valtelix.Application.Features.Extended.Token.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Tests;

/// <summary>
/// A client of the started program whose user has signed in: the web session TokenMiddleware reads
/// (a row of the database, which does not run here) is answered with the given login.
/// </summary>
public static class SignedIn
{
    public static HttpClient CreateClient(WebApplicationFactory<Program> factory, TGn_LoginInfo? loginInfo = null)
    {
        var session = new WebSessionDto { SessionId = "test-session", Token = JsonSerializer.Serialize(loginInfo ?? new TGn_LoginInfo { SessionId = "test-session", UserCode = 1, UserName = "admin", IsAdminUser = true }) };
        var client = factory.WithWebHostBuilder(b => b.ConfigureTestServices(services =>
                services.AddScoped<IRequestHandler<GetWebSessionQuery, BaseCommandResponse<WebSessionDto>>>(_ => new SessionHandler(session))))
            .CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
        client.DefaultRequestHeaders.Add("X-User-Token", session.SessionId + ":0");
        return client;
    }

    private sealed class SessionHandler(WebSessionDto session) : IRequestHandler<GetWebSessionQuery, BaseCommandResponse<WebSessionDto>>
    {
        public Task<BaseCommandResponse<WebSessionDto>> Handle(GetWebSessionQuery request, CancellationToken cancellationToken) =>
            Task.FromResult(new BaseCommandResponse<WebSessionDto> { Data = request.SessionId == session.SessionId ? session : null });
    }
}
