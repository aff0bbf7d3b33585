using RENNOTIA.Valtelix.Application;
using RENNOTIA.Valtelix.Application.Middleware;
using RENNOTIA.Valtelix.Infrastructure;
using RENNOTIA.Valtelix.UI.Mapper;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddControllersWithViews();
builder.Services.AddRazorPages();
builder.Services.ConfigureApplicationServices();
builder.Services.AddAutoMapper(cfg => cfg.AddProfile<UIMapper>());
UIMapsterConfig.RegisterMappings();
builder.Services.ConfigureInfrastructureServices(builder.Configuration,
    builder.Configuration.GetSection("ConnectionSections").Get<List<ConnectionSectionModel>>() ?? []);
// The two ResendAutoPrintReport handlers ask for IAutoPrintDispatcher, which nothing implements yet;
// until it exists, services are checked when first asked for, not at start.
builder.Host.UseDefaultServiceProvider(o => o.ValidateOnBuild = false);

var app = builder.Build();

// ContextManager (Utils) reads the request through this accessor, e.g. BaseUrlAddress in TokenMiddleware.
ContextManager.HttpContextAccessor = app.Services.GetRequiredService<IHttpContextAccessor>();

app.UseMiddleware<RequestTimingMiddleware>();
app.UseStaticFiles();
app.UseRouting();
// After routing: TokenMiddleware reads the endpoint's NoAuthorized attribute.
app.UseMiddleware<TokenMiddleware>();
app.MapControllers();
app.MapControllerRoute("areas", "{area:exists}/{controller=Home}/{action=Index}/{id?}");
app.MapDefaultControllerRoute();
app.MapRazorPages();

app.Run();

public partial class Program { }
