using RENNOTIA.Valtelix.Application;
using RENNOTIA.Valtelix.Application.Middleware;
using Microsoft.AspNetCore.Diagnostics;
using Quartz;
using RENNOTIA.Valtelix.Application.Contracts.IApplicationService.Restaurant.AutoPrint.Dispatch;
using RENNOTIA.Valtelix.Infrastructure;
using RENNOTIA.Valtelix.UI;
using RENNOTIA.Valtelix.UI.Mapper;
using RENNOTIA.Valtelix.UI.Services.Base;
using Stubs.AutoPrint;
using Stubs.SqlServer;
using System.Net;
using System.Text.Json;

var builder = WebApplication.CreateBuilder(args);
// No SQL Server runs here: the setting Configuration:DbProvider names the stand-in (stubs/SqlServer).
if (builder.Configuration["Configuration:DbProvider"] == SqlServerStandIn.ProviderName)
    SqlServerStandIn.Register(builder.Configuration["SqlServerStandIn:DataFolder"]);

builder.Services.AddControllersWithViews();
builder.Services.AddRazorPages();
builder.Services.ConfigureApplicationServices();
builder.Services.AddAutoMapper(cfg => cfg.AddProfile<UIMapper>());
UIMapsterConfig.RegisterMappings();
builder.Services.ConfigureInfrastructureServices(builder.Configuration,
    builder.Configuration.GetSection("ConnectionSections").Get<List<ConnectionSectionModel>>() ?? []);
// The print client the resend-print commands hand their jobs to is a device-side program: a stand-in (stubs/).
builder.Services.AddScoped<IAutoPrintDispatcher, LoggingAutoPrintDispatcher>();
// What the v1 API controllers hand their base.
builder.Services.AddScoped<BaseApiConfig>();
// The customer club invoice sender runs every ZennenexClub:SendIntervalMinutes; it does nothing while the club is off.
builder.Services.AddQuartz(q => q.ScheduleJob<ZennenexClubInvoiceSender>(trigger => trigger.StartNow()
    .WithSimpleSchedule(s => s.WithInterval(TimeSpan.FromMinutes(builder.Configuration.GetValue("ZennenexClub:SendIntervalMinutes", 5))).RepeatForever())));
builder.Services.AddQuartzHostedService();
// Sessions: SessionService keeps a survey's progress there.
builder.Services.AddSession(options => options.IdleTimeout = TimeSpan.FromMinutes(60));

var app = builder.Build();

// ContextManager (Utils) reads the request through this accessor, e.g. BaseUrlAddress in TokenMiddleware.
ContextManager.HttpContextAccessor = app.Services.GetRequiredService<IHttpContextAccessor>();
// The program's folders, for the image, key and log paths built from them.
ContextManager.WebRootPath = app.Environment.WebRootPath;
ContextManager.ContentRootPath = app.Environment.ContentRootPath;

// A refused or failed request answers with its message, as the start-up of Utils.Shared/src/Shared.cs does:
// an API request gets JSON { Message, Description } (403 when refused access, else 400), another a plain page (400).
app.UseExceptionHandler(options => options.Run(async context =>
{
    var feature = context.Features.Get<IExceptionHandlerPathFeature>()!;
    var message = feature.Error.Message.ConvertArabicToPersian();
    var path = feature.Path.ToLower().Split("/");
    if ((path.Length > 1 && path[1].EndsWith("api")) || context.Request.Headers["X-Web-Api"] == "true" || context.Request.Headers.XRequestedWith == "XMLHttpRequest")
    {
        context.Response.ContentType = "application/json";
        context.Response.StatusCode = feature.Error is UnauthorizedAccessException ? 403 : 400;
        await context.Response.WriteAsync(JsonSerializer.Serialize(new { Message = message, Description = context.Items["Body"].ToStringEmpty() }));
    }
    else
    {
        context.Response.ContentType = "text/html; charset=utf-8";
        context.Response.StatusCode = 400;
        await context.Response.WriteAsync("<h2>عدم امکان اجرای عملیات</h2>\n<p style=\"direction: rtl;\">" + WebUtility.HtmlEncode(message) + "</p>\n");
    }
}));
app.UseMiddleware<RequestTimingMiddleware>();
app.UseStaticFiles();
app.UseRouting();
app.UseSession();
// After routing: TokenMiddleware reads the endpoint's NoAuthorized attribute.
app.UseMiddleware<TokenMiddleware>();
app.MapControllers();
app.MapControllerRoute("areas", "{area:exists}/{controller=Home}/{action=Index}/{id?}");
app.MapDefaultControllerRoute();
app.MapRazorPages();

app.Run();

public partial class Program { }
