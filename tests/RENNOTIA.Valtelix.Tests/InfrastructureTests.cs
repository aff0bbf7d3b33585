/*
 * Starts the real program through WebApplicationFactory and checks its infrastructure wiring. The
 * first test fakes a signed-in request by putting serialized login info into the X-User-Token
 * header of the current HttpContext. It then resolves every closed service type that
 * ConfigureInfrastructureServices registers, and every IUnitOfWork property. When no SQL Server is
 * reachable, it builds a unit of work by hand instead. The second test overrides the JWT signing
 * key setting and checks a generated token both with TokenService and with a plain
 * JwtSecurityTokenHandler.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Infrastructure;
using Utils;
using Xunit;

namespace RENNOTIA.Valtelix.Tests;

/// <summary>
/// xUnit shares one factory across this class's tests, so the host starts once.
/// </summary>
public class InfrastructureTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public InfrastructureTests(WebApplicationFactory<Program> factory) => _factory = factory;

    [Fact]
    public void Every_infrastructure_service_and_every_unit_of_work_repository_resolves_from_the_started_program()
    {
        using var scope = _factory.Services.CreateScope();
        var provider = scope.ServiceProvider;
        var configuration = provider.GetRequiredService<IConfiguration>();

        // A request TokenMiddleware has let through: the signed-in user's login info in X-User-Token.
        var loginInfo = new TGn_LoginInfo { ConnectionSection = configuration.GetSection("ConnectionSections").Get<List<ConnectionSectionModel>>()![0] };
        var httpContext = new DefaultHttpContext { RequestServices = provider };
        httpContext.Request.Headers["X-User-Token"] = JsonSerializer.Serialize(loginInfo);
        // Set before the resolution loop, so services resolved below that read the current request
        // find this header.
        provider.GetRequiredService<IHttpContextAccessor>().HttpContext = httpContext;

        // The services ConfigureInfrastructureServices registers, each asked of the started program.
        var registered = new ServiceCollection().ConfigureInfrastructureServices(configuration, []);
        // The throwaway collection only lists registered types; the started program's provider is
        // what gets asked. Open generics are skipped because they cannot be resolved unbound, and
        // Distinct checks a type registered twice only once.
        foreach (var serviceType in registered.Select(d => d.ServiceType).Where(t => !t.ContainsGenericParameters).Distinct())
        {
            var services = provider.GetServices(serviceType).ToList();
            Assert.True(services.Count > 0 && services.All(s => s is not null), serviceType.FullName);
        }

        var unitOfWorkContext = provider.GetRequiredService<IUnitOfWorkContext>();
        IUnitOfWork unitOfWork;
        try
        {
            unitOfWork = unitOfWorkContext.GetUnitOfWork();
        }
        catch (SqlException)
        {
            // No SQL Server answers here: the unit of work opens its connection on construction and
            // SqlClient refuses. The repositories are then asked of a unit of work holding the same
            // services its constructor would be given, without that connection.
            var unitOfWorkType = typeof(InfrastructureServicesRegistration).Assembly.GetType("RENNOTIA.Valtelix.Infrastructure.Persistence.UnitOfWork")!;
            unitOfWork = (IUnitOfWork)RuntimeHelpers.GetUninitializedObject(unitOfWorkType);
            foreach (var field in unitOfWorkType.GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                field.SetValue(unitOfWork, field.FieldType.IsInstanceOfType(unitOfWorkContext) ? unitOfWorkContext : provider.GetService(field.FieldType));
        }

        // Collecting the names of null-valued properties makes a failure list exactly which
        // repositories are missing.
        Assert.Empty(typeof(IUnitOfWork).GetProperties().Where(p => p.GetValue(unitOfWork) is null).Select(p => p.Name));
    }

    [Fact]
    public void TokenService_signs_and_checks_tokens_with_the_configured_signing_key()
    {
        const string signingKey = "a-signing-key-given-in-the-settings-0123456789";
        // WithWebHostBuilder starts a separate host with the overridden key, disposed at the end,
        // leaving the shared factory untouched.
        using var factory = _factory.WithWebHostBuilder(b => b.UseSetting("Configuration:JwtSigningKey", signingKey));
        using var scope = factory.Services.CreateScope();
        var tokenService = scope.ServiceProvider.GetRequiredService<ITokenService>();

        var token = tokenService.GenerateToken(new TGn_LoginInfo { UserCode = 1, UserName = "admin" });

        Assert.NotNull(tokenService.IsTokenValid(token));
        // Throws unless the token was signed with the UTF-8 bytes of the configured key; issuer
        // and audience are not checked.
        new JwtSecurityTokenHandler().ValidateToken(token, new TokenValidationParameters
        {
            ValidateIssuer = false,
            ValidateAudience = false,
            IssuerSigningKey = new SymmetricSecurityKey(System.Text.Encoding.UTF8.GetBytes(signingKey))
        }, out _);
    }
}
