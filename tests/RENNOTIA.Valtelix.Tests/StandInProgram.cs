using Dapper;
using MediatR;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Session;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Accounting.CodeingSetting.Commands;
using RENNOTIA.Valtelix.Application.Features.Common.Login.Commands;
using RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;
using RENNOTIA.Valtelix.Application.Models;
using Stubs.SqlServer;
using Stubs.WebServices;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace RENNOTIA.Valtelix.Tests;

/// <summary>
/// The program started on the SQL Server stand-in, with a fresh data folder: its database is made
/// anew from the schema.
/// </summary>
public class StandInProgram : WebApplicationFactory<Program>
{
    public string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "valtelix-tests", Guid.NewGuid().ToString("N"));

    /// <summary>The outside web services' stand-in (stubs/WebServices), on a free port of this machine.</summary>
    public WebApplication WebServices { get; private set; }

    /// <summary>Its address, which the program's settings point at.</summary>
    public string WebServicesAddress { get; private set; }

    /// <summary>Settings of the stand-in itself, given before the program starts.</summary>
    public List<string> WebServicesArgs { get; } = ["--urls", "http://127.0.0.1:0"];

    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseSetting("Configuration:DbProvider", SqlServerStandIn.ProviderName);
        builder.UseSetting("SqlServerStandIn:DataFolder", DataFolder);
        WebServices = WebServicesStandIn.Build([.. WebServicesArgs]);
        WebServices.StartAsync().GetAwaiter().GetResult();
        WebServicesAddress = WebServices.Urls.First();
        foreach (var setting in new[] { "ApiAddress", "TaxPayersAddress", "TaxApiAddress", "PcPosAddress", "PcPosIdentityAddress" })
            builder.UseSetting("Configuration:" + setting, WebServicesAddress);
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        if (disposing) (WebServices as IDisposable)?.Dispose();
    }

    /// <summary>SQL on the program's database, as someone at the server would run it.</summary>
    public async Task<int> ExecuteAsync(string sql, object? param = null)
    {
        _ = Services;
        using var connection = new StandInConnection("initial catalog=ValtelixPlus");
        return await connection.ExecuteAsync(sql, param);
    }

    public async Task<IEnumerable<T>> QueryAsync<T>(string sql, object? param = null)
    {
        _ = Services;
        using var connection = new StandInConnection("initial catalog=ValtelixPlus");
        return await connection.QueryAsync<T>(sql, param);
    }

    /// <summary>The login that SignedIn made: requests sent through SendAsync carry it.</summary>
    public TGn_LoginInfo? LoginInfo { get; set; }

    /// <summary>
    /// A request with no route, sent through the started program's IMediator in a scope of its
    /// own, signed in as TokenMiddleware signs a request in (the login info on the request), and
    /// its unit of work ended as the middleware ends it. With a session key, the request carries the
    /// session that UseSession gives a request whose session cookie holds that key: loaded before, committed after.
    /// </summary>
    public async Task<TResponse> SendAsync<TResponse>(IRequest<TResponse> request, string? sessionKey = null)
    {
        using var scope = Services.CreateScope();
        var accessor = scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>();
        var context = new DefaultHttpContext { RequestServices = scope.ServiceProvider };
        if (LoginInfo != null) context.Request.Headers["X-User-Token"] = JsonSerializer.Serialize(LoginInfo);
        var session = sessionKey == null ? null : scope.ServiceProvider.GetRequiredService<ISessionStore>().Create(sessionKey, TimeSpan.FromMinutes(60), TimeSpan.FromMinutes(1), () => true, false);
        if (session != null) context.Features.Set<ISessionFeature>(new SessionFeature { Session = session });
        var previous = accessor.HttpContext;
        accessor.HttpContext = context;
        try
        {
            if (session != null) await session.LoadAsync();
            var response = await scope.ServiceProvider.GetRequiredService<IMediator>().Send(request);
            if (session != null) await session.CommitAsync();
            (context.Items["_unitOfWork"] as IUnitOfWork)?.SaveChanges();
            return response;
        }
        finally
        {
            (context.Items["_unitOfWork"] as IUnitOfWork)?.Dispose();
            accessor.HttpContext = previous;
        }
    }

    /// <summary>Sends the request as SendAsync does and asserts that the program did not refuse it.</summary>
    public async Task<T> OkAsync<T>(IRequest<RENNOTIA.Valtelix.Application.Responses.BaseCommandResponse<T>> request)
    {
        var response = await SendAsync(request);
        Xunit.Assert.False(response.Error, response.Message);
        return response.Data;
    }
}

/// <summary>
/// A client of the started program whose user has signed in: the program's own login
/// (AutoLoginCommand) writes the web session row that TokenMiddleware reads, for the system admin
/// of a company whose fiscal year and base currency the try puts in first.
/// </summary>
public static class SignedIn
{
    public static async Task<HttpClient> CreateClientAsync(StandInProgram program)
    {
        if (!(await program.QueryAsync<int>("SELECT UserCode FROM LUsers WHERE State = 3")).Any())
        {
            await program.ExecuteAsync(@"INSERT INTO LUsers (UserCode, UserName, IsAdminUser, State) VALUES (1, N'admin', 1, 3);
INSERT INTO HS_SalMali (Code, Tozihat, Start_DateM, End_DateM, Start_Date, End_Date, IsActive) VALUES (1403, N'1403', '2024-03-20', '2025-03-20', '1403/01/01', '1403/12/30', 1);
INSERT INTO HS_Arzha (Code, Name, IsBase_currency, DecimalCount) VALUES (1, N'ریال', 1, 0);
INSERT INTO Gn_CompanyInfo (Name) VALUES (N'Test company');");
        }
        program.LoginInfo = null;
        var login = await program.SendAsync(new AutoLoginCommand());
        program.LoginInfo = login.Data;
        var client = program.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
        client.DefaultRequestHeaders.Add("X-User-Token", login.Data.SessionId + ":0");
        return client;
    }

    /// <summary>
    /// Signs in with the company's chart coding set (group 1 digit, ledger 2, subsidiary 4, detail
    /// group 3, detail 8): the first time, SetCodeingSettingCommand sets it, and the user signs out
    /// and in again, so that the login reads it.
    /// </summary>
    public static async Task SignInWithChartCodingAsync(StandInProgram program)
    {
        (await CreateClientAsync(program)).Dispose();
        if (program.LoginInfo!.DetailAccountLength > 0) return;
        await program.OkAsync(new SetCodeingSettingCommand { GroupAccountLength = 1, LedgerAccountLength = 2, SubsidiaryAccountLength = 4, DetailAccountGroupLength = 3, DetailAccountLength = 8 });
        await program.OkAsync(new DeleteTokenCommand { SessionId = program.LoginInfo.SessionId });
        (await CreateClientAsync(program)).Dispose();
    }
}
