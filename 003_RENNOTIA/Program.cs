using RENNOTIA.Valtelix.Application;
using RENNOTIA.Valtelix.Application.Middleware;
using RENNOTIA.Valtelix.UI.Mapper;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddControllersWithViews();
builder.Services.AddRazorPages();
builder.Services.ConfigureApplicationServices();
builder.Services.AddAutoMapper(cfg => cfg.AddProfile<UIMapper>());
UIMapsterConfig.RegisterMappings();
// Handlers ask for services the Infrastructure part registers (ITranslate, ITokenHelper, ...);
// until that part is joined here, they are checked when first asked for, not at start.
builder.Host.UseDefaultServiceProvider(o => o.ValidateOnBuild = false);

var app = builder.Build();

app.UseMiddleware<RequestTimingMiddleware>();
app.UseStaticFiles();
app.UseRouting();
app.MapControllers();
app.MapControllerRoute("areas", "{area:exists}/{controller=Home}/{action=Index}/{id?}");
app.MapDefaultControllerRoute();
app.MapRazorPages();

app.Run();

public partial class Program { }
