/*
 * Configures the services, builds the middleware pipeline and runs an ASP.NET Core web application
 * in one awaited call. The caller's hooks are optional and are called at fixed points. The main
 * hook runs before service registration, the services hook registers services and later runs Init,
 * and the middleware hooks are placed around a custom authentication step. Settings loaded at
 * startup are copied into static ContextManager fields, which later middleware, the exception
 * handler and the rewrite rule read on every request. A shared exception handler answers API-like
 * requests with JSON and other requests with an HTML page. A separate static helper appends error
 * entries to an XML log file, and a nested rewrite rule handles HTTPS, lowercase and home-page
 * redirects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Security.Claims;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Rewrite;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Primitives;
using Microsoft.FeatureManagement;
using Serilog;
using WebMarkupMin.AspNetCore3;

namespace Utils
{
    /// <summary>
    /// Generic over the application's configuration type, which is handed to
    /// ConfigManager&lt;TConfig&gt; to load settings and to find the error log path; the new()
    /// constraint is carried over from that usage.
    /// </summary>
    public static class Shared<TConfig> where TConfig : new()
    {
        /// <summary>
        /// Registers services, builds the app, wires middleware and then awaits RunAsync, so the
        /// returned task completes only when the host shuts down. Every hook parameter may be null,
        /// and each null hook is simply skipped. The order matters: configuration is loaded and
        /// ContextManager is filled before any option lambda that reads it (such as the session
        /// cookie policy) is resolved.
        /// </summary>
        public static async Task ConfigureServices(WebApplicationBuilder builder, IMain mainMethod = null, IServices serviceMethod = null, IMiddlewareBeforeAuth middlewareBeforeMethod = null, IMiddlewareAfterAuth middlewareAfterMethod = null, IBundleFile bundleFileMethod = null, IMapControllerRoute mapControllerRoute = null, IAuthenticate authenticateMethod = null, IExceptionHandler exceptionHandlerMethod = null, ISwagger swaggerMethod = null, bool isRazorPage = false, bool isUrlToLower = false)
        {
            var bundle = bundleFileMethod;
            var builderObject = builder;
            var authenticate = authenticateMethod;
            // This is the live host environment object, so assigning EnvironmentName further down
            // changes the outcome of every later IsDevelopment() check.
            var environment = builderObject.Environment;

            // On Linux or macOS the app listens directly through Kestrel on port 80 of every
            // interface; on any other OS it expects to run behind IIS. In both branches
            // synchronous IO is allowed and the server-level request body size limit is removed.
            if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(OSPlatform.Linux) || System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                _ = builderObject.WebHost.UseKestrel().UseUrls("http://*:80");
                _ = builderObject.Services.Configure<Microsoft.AspNetCore.Server.Kestrel.Core.KestrelServerOptions>(options =>
                {
                    options.AllowSynchronousIO = true;
                    options.Limits.MaxRequestBodySize = null;
                });
            }
            else
            {
                _ = builderObject.WebHost.UseIISIntegration();
                _ = builderObject.Services.Configure<IISServerOptions>(options =>
                {
                    options.AllowSynchronousIO = true;
                    options.MaxRequestBodySize = null;
                });
            }

            // Only en-US is offered, so request localization always resolves to en-US regardless
            // of what the client asks for.
            var supportedCultures = new[] { new CultureInfo("en-US") };

            _ = builderObject.Services.Configure<RequestLocalizationOptions>(options =>
            {
                options.DefaultRequestCulture = new Microsoft.AspNetCore.Localization.RequestCulture("en-US");
                options.SupportedCultures = supportedCultures;
                options.SupportedUICultures = supportedCultures;
            });

            ContextManager.WebRootPath = environment.WebRootPath;
            ContextManager.ContentRootPath = environment.ContentRootPath;

            // Loads the typed configuration once and stores it in a static field; everything below
            // reads it through the local alias.
            ConfigManager<TConfig>.ApplicationConfig = await ConfigManager<TConfig>.GetConfigInfoListAsync();
            var config = ConfigManager<TConfig>.ApplicationConfig;
            var allowFileExtension = config.UploadFilePolicy?.AllowFileExtension;
            ContextManager.CaptchaType = config.CaptchaType;
            ContextManager.PasswordPolicy = config.PasswordPolicy;
            ContextManager.UploadFilePolicy = config.UploadFilePolicy;

            // AllowedOrigins is a single comma-separated string; "a,b" yields two origins. Entries
            // are not trimmed, and a missing key leaves the array null, which later disables CORS.
            var allowedOrigins = builderObject.Configuration.GetSection("AllowedOrigins").Get<string>()?.Split(",");

            // In Razor Pages mode IsHttps and IsRecordLog come from the host configuration and the
            // Bootstrap flag is forced on. Otherwise they come from the loaded config, and the
            // environment name is also overwritten from it.
            if (isRazorPage)
            {
                ContextManager.IsHttps = builderObject.Configuration.GetSection("IsHttps").Value.ToBool();
                ContextManager.IsRecordLog = builderObject.Configuration.GetSection("IsRecordLog").Value.ToBool();
                config.IsNewBootstrapVersion = true;
            }
            else
            {
                ContextManager.IsHttps = config.IsHttps;
                ContextManager.IsRecordLog = config.IsRecordLog;
                environment.EnvironmentName = config.Environment;
            }

            await RENNOTIA.Shared.Common.Shared.UseWwwRootAsync(builder);

            // Registers WebMarkupMin HTML and XML minification plus HTTP compression; the matching
            // middleware is added after the exception handler and the rewriter.
            _ = builderObject.Services.AddWebMarkupMin().AddHtmlMinification().AddHttpCompression().AddXmlMinification();
            _ = builderObject.Services.AddHttpContextAccessor();
            // Registered as a singleton so that the exception handler can fetch one shared
            // instance to get or create a per-request correlation id.
            _ = builderObject.Services.AddSingleton<ErrorCorrelation>();

            _ = builderObject.Services.AddHttpClient();
            _ = builderObject.Services.AddMemoryCache();

            // Razor Pages mode applies automatic antiforgery validation to every page. Controller
            // mode instead lifts the model-binding collection size cap to int.MaxValue so very
            // large posted lists can bind.
            var mvcBuilder = isRazorPage ? builderObject.Services.AddRazorPages(option =>
            {
                option.Conventions.ConfigureFilter(new AutoValidateAntiforgeryTokenAttribute());
            }) : builderObject.Services.AddControllersWithViews(options =>
            {
                options.MaxModelBindingCollectionSize = int.MaxValue;
            });

            _ = mvcBuilder.AddJsonOptions(options =>
            {
                // A null naming policy keeps JSON property names exactly as they are declared,
                // e.g. PascalCase, instead of converting them to camelCase.
                options.JsonSerializerOptions.PropertyNamingPolicy = null;
            });

            _ = mvcBuilder.ConfigureApiBehaviorOptions(options =>
            {
                // Invalid model state on API controllers returns 400 with the ModelState
                // dictionary as its body, so clients see the field keys and messages.
                options.InvalidModelStateResponseFactory = context =>
                {
                    return new BadRequestObjectResult(context.ModelState);
                };
            });

            if (environment.IsDevelopment())
            {
                _ = mvcBuilder.AddRazorRuntimeCompilation();
            }

            // The WebOptimizer disk cache lives in App_Data/WebOptimizer, one level above the web
            // root. CreateDirectory does nothing when the folder already exists, so this is safe
            // to repeat on every start.
            var cachePath = Path.Combine(builderObject.Environment.WebRootPath, "..", "App_Data", "WebOptimizer");
            Directory.CreateDirectory(cachePath);

            _ = builderObject.Services.AddWebOptimizer(pipeline =>
            {
                pipeline.MinifyHtmlFiles();
                pipeline.MinifyCssFiles();
                // Fixed bundles: master.css from css/shared, signalr.js from js/shared/signalr,
                // and master.js from js/shared.
                pipeline.AddCssBundle("/css/master.css", "css/shared/*.css");
                pipeline.AddJavaScriptBundle("/js/signalr.js", "js/shared/signalr/*.js");

                if (environment.IsDevelopment())
                {
                    // In development master.js is only concatenated, which keeps it readable;
                    // outside development every JS file is minified and master.js is built as a
                    // minified bundle.
                    pipeline.AddBundle("/js/master.js", "text/javascript; charset=UTF-8", "js/shared/*.js").Concatenate();
                }
                else
                {
                    pipeline.MinifyJsFiles();
                    pipeline.AddJavaScriptBundle("/js/master.js", "js/shared/*.js");
                }

                // The bundle hook runs last in the pipeline, so it can add its own bundles after
                // the shared ones; it also receives the development flag.
                bundle?.WebOptimizer(pipeline, environment.IsDevelopment());

            }, option =>
            {
                // Bundles are cached both in memory and on disk under cachePath, and tag helpers
                // may serve the bundled URLs.
                option.EnableCaching = true;
                option.EnableMemoryCache = true;
                option.EnableDiskCache = true;
                option.EnableTagHelperBundling = true;
                option.CacheDirectory = cachePath;
            });

            _ = builderObject.Services.AddSession(options =>
            {
                // Sessions expire after 60 idle minutes. The lambda runs when the options are
                // resolved, after ContextManager.IsHttps has been set above, so the cookie secure
                // policy follows the loaded setting.
                options.IdleTimeout = TimeSpan.FromMinutes(60);
                if (ContextManager.IsHttps)
                {
                    options.Cookie.SecurePolicy = CookieSecurePolicy.SameAsRequest;
                }
            });

            // Every form value, key and multipart limit is raised to its type's maximum. Together
            // with the null server body limit above, this means large uploads are not rejected by
            // either layer.
            _ = builderObject.Services.Configure<FormOptions>(options =>
            {
                options.ValueLengthLimit = int.MaxValue;
                options.ValueCountLimit = int.MaxValue;
                options.KeyLengthLimit = int.MaxValue;
                options.MultipartBodyLengthLimit = long.MaxValue;
                options.MultipartHeadersLengthLimit = int.MaxValue;
                options.MultipartBoundaryLengthLimit = int.MaxValue;
                options.MultipartHeadersCountLimit = int.MaxValue;
            });

            _ = builderObject.Services.AddSignalR(o =>
            {
                o.EnableDetailedErrors = true;
                o.MaximumReceiveMessageSize = long.MaxValue;
                // 5 * 60 minutes gives a five-hour client timeout; detailed errors are sent to
                // clients and up to 20 stream items are buffered.
                o.ClientTimeoutInterval = TimeSpan.FromMinutes(5 * 60);
                o.StreamBufferCapacity = 20;
            });

            // Swagger is registered only in development and only when a swagger hook is supplied;
            // the same condition guards the UI middleware further down.
            if (environment.IsDevelopment() && swaggerMethod != null)
            {
                _ = builderObject.Services.AddEndpointsApiExplorer();
                _ = builderObject.Services.AddSwaggerGen(c =>
                {
                    swaggerMethod.AddSwaggerGen(c);

                    // The entry assembly's XML documentation file (for example MyApp.xml in the
                    // base directory) must exist. XDocument.Load throws when the generator options
                    // are built, and the loaded document is reused for the enum schema filter.
                    var name = Assembly.GetEntryAssembly().GetName().Name;
                    c.OperationFilter<SwaggerHeaderFilter>();
                    var xmlCommentsFile = name + ".xml";
                    var xmlCommentsFullPath = System.IO.Path.Combine(System.AppContext.BaseDirectory, xmlCommentsFile);
                    var apiXml = XDocument.Load(xmlCommentsFullPath);
                    c.IncludeXmlComments(xmlCommentsFullPath);
                    c.SchemaFilter<SwaggerDescribeEnum>(apiXml);
                });
            }


            // Feature management must be registered here because the feature flag is read right
            // after Build.
            _ = builderObject.Services.AddFeatureManagement();
            // CORS
            _ = builderObject.Services.AddCors();

            _ = builderObject.Services.AddScoped<IViewRenderService, ViewRenderService>();

            // Whatever the main hook returns is passed unchanged to the services hook, so the main
            // hook must run first; without a main hook the value is null.
            object configData = null;
            if (mainMethod != null)
            {
                configData = await mainMethod.MethodAsync(builderObject.Configuration);
            }

            serviceMethod?.AddScope(builderObject.Services, builderObject.Configuration, configData);

            // After Build no more services can be added; everything below configures the request
            // pipeline in the order requests pass through it.
            var app = builderObject.Build();

            // Handle 404 (Not Found) responses by re-executing to the error404 page
            app.UseStatusCodePagesWithReExecute("/error404");

            // The feature manager is taken from a short-lived scope that is disposed right away,
            // and the flag value is passed to WebSessionDBO.Init before any request is served.
            using (var scope = app.Services.CreateScope())
            {
                var isLocalDB = await scope.ServiceProvider.GetRequiredService<Microsoft.FeatureManagement.IFeatureManager>().IsEnabledAsync("UseLocalValtelixDb");
                RENNOTIA.Shared.Common.Constants.WebSessionDBO.Init(isLocalDB);
            }

            app.Lifetime.ApplicationStopping.Register(OnShutdown);

            // Keeps the accessor in a static field so that static helpers such as
            // ContextManager.HttpContext and CookieManager can reach the current request.
            ContextManager.HttpContextAccessor = app.Services.GetService(typeof(IHttpContextAccessor)) as IHttpContextAccessor;

            app.Lifetime.ApplicationStopping.Register(OnShutdown);

            // Replaces the global Serilog logger with one that writes a new file each day, with
            // the date added after the "log-" prefix in the logs folder.
            Log.Logger = new LoggerConfiguration()
            .WriteTo.File("logs/log-.txt", rollingInterval: RollingInterval.Day)
            .CreateLogger();

            // Handles unhandled exceptions from later middleware. Each error is logged with
            // request details and a correlation id; the caller's handler hook may supply the
            // response body, and the branch below chooses between JSON and HTML.
            app.UseExceptionHandler(options =>
            {
                options.Run(async context =>
                {
                    var ex = context.Features.Get<IExceptionHandlerFeature>().Error;

                    // The as-cast yields null when the feature is some other implementation; path
                    // and message then fall back to empty strings.
                    var exceptionHandlerPathFeature = context.Features.Get<IExceptionHandlerFeature>() as ExceptionHandlerFeature;
                    var path = exceptionHandlerPathFeature?.Path ?? "";
                    var exception = (exceptionHandlerPathFeature?.Error.Message ?? "").ConvertArabicToPersian();

                    // The same correlation id goes into the log entry and to the handler hook, so
                    // a reported error can be matched with its log line.
                    var correlationId = context.RequestServices.GetRequiredService<ErrorCorrelation>().GetOrCreate(context);

                    Log.ForContext("Path", exceptionHandlerPathFeature?.Path)
                                .ForContext("Method", context.Request.Method)
                                .ForContext("QueryString", context.Request.QueryString.ToString())
                                .ForContext("RemoteIp", context.Connection.RemoteIpAddress?.ToString())
                                .ForContext("Body", context.Items["Body"]?.ToString())
                                .ForContext("CorrelationId", correlationId)
                                .Error(ex, "Unhandled exception [{CorrelationId}]", correlationId);
                    
                    // Exception messages may carry extra parts separated by ©. For "A©B©C",
                    // message is A, operation is B and C goes to the handler hook; "A©B" passes
                    // null as the third part; plain "A" leaves operation empty.
                    var exceptionParameter = exception.Split("©");
                  
                    var message = exceptionParameter[0];

                    var operation = "";
                    var parameters = "";

                    if (exceptionParameter.Length > 1)
                    {
                        operation = exception.Split("©")[1];
                    }

                    // Body text is only available when earlier code has stored it under
                    // Items["Body"]; otherwise parameters stays empty.
                    if (context.Items.ContainsKey("Body"))
                    {
                        parameters = context.Items["Body"].ToStringEmpty();
                    }

                    object objReturn = null;
                    if (exceptionHandlerMethod != null)
                    {
                        // A non-null return from the handler hook replaces the default JSON body
                        // below; it has no effect on the HTML branch.
                        objReturn = exceptionHandlerMethod.ExceptionHandlerMethod(builder.Configuration, exceptionHandlerPathFeature?.Error, exceptionParameter.Length == 3 ? exceptionParameter[2] : null, parameters, path, correlationId);
                    }

                    var isUrl = context.Request.Headers.Referer.ToStringEmpty().EndsWith("index.html");
                    var isAjax = context.Request.Headers.XRequestedWith == "XMLHttpRequest";
                    var isPostman = context.Request.Headers["Postman-Token"].IsNotEmpty();
                    var isWebApi = context.Request.Headers["X-Web-Api"] == "true";
                    var isPageHandler = context.Request.Method == "POST" && context.Request.Query["handler"].IsNotEmpty();
                    // A request counts as an API call when any of these is true: the referer ends
                    // with index.html, it is an AJAX request, certain client headers are present,
                    // it is a POST with a handler query, X-Web-Api is "true", or the first path
                    // segment ends with "api". For example, "/myapi/list" gives segment "myapi",
                    // which matches.
                    var isApiRequest = isUrl || isPostman || isAjax || isPageHandler || isWebApi || Convert.ToString(path.ToLower().Split("/")[1]).EndsWith("api");
                    if (isApiRequest)
                    {
                        context.Response.ContentType = "application/json";
                        // UnauthorizedAccessException maps to 403; every other exception maps to
                        // 400.
                        context.Response.StatusCode = exceptionHandlerPathFeature.Error is UnauthorizedAccessException ? 403 : 400;

                        // The default body is {Message, Description}. Description is the
                        // operation, a <br /> only when an operation exists, then "Parameters: "
                        // and the body text; with no operation it reads "Parameters: ...".
                        var json = objReturn == null
                            ? JsonSerializer.Serialize(new { Message = message, Description = operation + (operation.IsNotEmpty() ? "<br />" : "") + "Parameters: " + parameters })
                            : JsonSerializer.Serialize(objReturn);
                        await context.Response.WriteAsync(json);
                    }
                    else
                    {
                        // A fixed inline SVG illustration that is embedded in the HTML error page.
                        var iconNotAccess = "<svg xmlns:xlink='http://www.w3.org/1999/xlink' x='0px' y='0px' viewBox='0 0 500 367' style='height: 70%;' xml:space='preserve'><style type='text/css'>.st0{fill:#F0F8F9}.st1{fill:#FFF}.st2{fill:#aaafaf}.st3{fill:#ABC7D3}.st4{fill:#87A5AF}.st5{fill:none;stroke:#87A5AF;stroke-miterlimit:10}.st6{fill:#B71C1C}</style><g> <rect class='st0' width='499' height='369'/> </g> <g> <g> <g> <path class='st1' d='M200.2,278c-3.7,0-6.8-3-6.8-6.8V110.1c0-3.7,3-6.8,6.8-6.8h70.1c1.6,0,3.2,0.6,4.5,1.7 c0,0,51.6,44.9,51.6,44.9c0,0,0,0,0,0v121.3c0,3.7-3,6.8-6.8,6.8H200.2z'/> <path class='st2' d='M270.3,103.8c1.5,0,3,0.5,4.1,1.5l51.5,44.7v121.1c0,3.5-2.8,6.3-6.3,6.3H200.2c-3.5,0-6.3-2.8-6.3-6.3 V110.1c0-3.5,2.8-6.3,6.3-6.3H270.3 M270.3,102.8h-70.1c-4,0-7.3,3.3-7.3,7.3v161.1c0,4,3.3,7.3,7.3,7.3h119.4 c4,0,7.3-3.3,7.3-7.3V149.7c0,0-0.1-0.1-0.1-0.1c0,0,0,0,0,0c0,0-0.1-0.1-0.1-0.1l0,0l-51.6-44.9 C273.8,103.4,272.1,102.8,270.3,102.8L270.3,102.8z M326.9,149.6C326.9,149.6,326.9,149.6,326.9,149.6 C326.9,149.6,326.9,149.6,326.9,149.6L326.9,149.6z'/> </g> <g> <polygon class='st3' points='274.5,105.1 324.7,149.6 274.3,150.6'/> <path class='st2' d='M275,106.2l48.4,42.9l-48.6,0.9L275,106.2 M274,104l-0.2,47.1l52.2-1L274,104L274,104z'/> </g> </g> <g> <circle class='st4' cx='277.2' cy='181.5' r='4.5'/> <circle class='st4' cx='242.7' cy='182' r='4.5'/> <path class='st4' d='M261,214.5c-11.5,0-21,4.7-21,10.5c0,0.1,0,0.1,0,0.2l1.3,0c1.7-4.9,9.9-8.7,19.7-8.7 c9.7,0,17.8,3.7,19.6,8.5h1.4C282,219.2,272.5,214.5,261,214.5z'/> </g> <path class='st5' d='M208.5,125.2L208.5,125.2c1.4,1.4,3.6,1.4,5,0l0,0c1.5-1.5,1.5-3.9,0-5.4l-2.5-2.5l-2.5,2.5 C207,121.4,207,123.8,208.5,125.2z'/> <path class='st5' d='M217.8,136.5l0.1,0.1c1.6,1.6,4.2,1.6,5.8,0l0.1-0.1c1.7-1.7,1.7-4.5,0-6.2l-2.6-2.6c-0.2-0.2-0.6-0.2-0.8,0 l-2.6,2.6C216,132,216,134.8,217.8,136.5z'/> <rect x='192.5' y='81.5' class='st4' width='2' height='7.5'/> <rect x='178.5' y='83.5' transform='matrix(0.7071 -0.7071 0.7071 0.7071 -10.7465 153.1946)' class='st4' width='2' height='12.2'/> <rect x='175.2' y='102.8' transform='matrix(-1.836970e-16 1 -1 -1.836970e-16 282.2295 -70.2295)' class='st4' width='2' height='6.5'/> </g> <g> <g> <path class='st4' d='M336,195.9c0-6.7,5.4-12.1,12.1-12.1c0.5,0,1,0,1.5,0.1c1.9-1.3,4.3-2.1,6.8-2.1c1,0,1.9,0.1,2.8,0.3 c2.8-3.7,7.2-6.1,12.2-6.1c4.2,0,8,1.7,10.7,4.4c0.6-0.1,1.3-0.1,2-0.1c7.7,0,13.9,6.2,13.9,13.9'/> </g> <g> <path class='st0' d='M336,196.7c0-6.7,5.4-12.1,12.1-12.1c0.5,0,1,0,1.5,0.1c1.9-1.3,4.3-2.1,6.8-2.1c1,0,1.9,0.1,2.8,0.3 c2.8-3.7,7.2-6.1,12.2-6.1c4.2,0,8,1.7,10.7,4.4c0.6-0.1,1.3-0.1,2-0.1c7.7,0,13.9,6.2,13.9,13.9'/> </g> </g> <path class='st4' d='M107,136.5c-0.3,0-0.7,0-1,0c0.2-0.2,0.3-0.3,0.4-0.5C106.7,136.2,106.8,136.4,107,136.5z'/> <g> <path class='st4' d='M38,139.5c0-6.9,12.3-12.5,27.5-12.5c2.3,0,4.6,0.1,6.8,0.4c0.9-2.2,2.2-3.7,4-4.4c2.1-0.8,4.5-0.4,7.1,1 c2.8-2.5,6.5-4,10.6-4c2.6,0,5,0.6,7.2,1.7c1.4-0.2,3-0.2,4.5-0.2c5.5,0.3,10.3,2.2,13.4,5c0.8,0,1.7,0,2.6,0 c10,0.5,17.8,6.5,17.4,13.4'/> <path class='st0' d='M39,140.5c0-6.9,12.3-12.5,27.5-12.5c2.3,0,4.6,0.1,6.8,0.4c0.9-2.2,2.2-3.7,4-4.4c2.1-0.8,4.5-0.4,7.1,1 c2.8-2.5,6.5-4,10.6-4c2.6,0,5,0.6,7.2,1.7c1.4-0.2,3-0.2,4.5-0.2c5.5,0.3,10.3,2.2,13.4,5c0.8,0,1.7,0,2.6,0 c10,0.5,17.8,6.5,17.4,13.4'/> </g> <g> <path class='st4' d='M350.5,85c0-5,6.7-9,15-9c1.4,0,2.7,0.1,4,0.3c1-1.4,2.6-2.3,4.5-2.3c1.3,0,2.5,0.5,3.4,1.2 c2.2-1.1,4.7-1.7,7.3-1.7c0.7,0,1.3,0,2,0.1c2.6-1.8,5.8-2.8,9.1-2.8c0.1,0,0.3,0,0.4,0c0.9-1.7,2.7-2.8,4.8-2.8 c0.5,0,0.9,0.1,1.3,0.2c3.6-3.2,8.4-5.2,13.6-5.2c5.6,0,10.7,2.3,14.4,5.9c0.9-0.1,1.8-0.2,2.7-0.2c10.2,0,18.6,8.3,18.6,18.5h0 c0,0.3,0,0.7,0,1l-74,2.1c0.4-0.3,0.8-0.7,1.1-1L350.5,85z'/> <g> <path class='st0' d='M350,86.2c0-5,6.7-9,15-9c1.4,0,2.7,0.1,4,0.3c1-1.4,2.6-2.3,4.5-2.3c1.3,0,2.5,0.5,3.4,1.2 c2.2-1.1,4.7-1.7,7.3-1.7c0.7,0,1.3,0,2,0.1c2.6-1.8,5.8-2.8,9.1-2.8c0.1,0,0.3,0,0.4,0c0.9-1.7,2.7-2.8,4.8-2.8 c0.5,0,0.9,0.1,1.3,0.2c3.6-3.2,8.4-5.2,13.6-5.2c5.6,0,10.7,2.3,14.4,5.9c0.9-0.1,1.8-0.2,2.7-0.2c10.2,0,18.6,8.3,18.6,18.5h0 c0,0.3,0,0.7,0,1l-74,2.1c0.4-0.3,0.8-0.7,1.1-1L350,86.2z'/> </g> </g> <path class='st4' d='M367.5,304.6H441c0.6,0,1-0.4,1-1v-1.1c0-0.6-0.4-1-1-1h-73.5c-0.6,0-1,0.4-1,1v1.1 C366.5,304.1,366.9,304.6,367.5,304.6z'/> <path class='st4' d='M77.9,304.6h46.8c0.6,0,1-0.4,1-1v-1.1c0-0.6-0.4-1-1-1H77.9c-0.5,0-1,0.4-1,1v1.1 C76.9,304.1,77.3,304.6,77.9,304.6z'/> <path class='st4' d='M59,304.6h13.7c0.6,0,1-0.4,1-1v-1.1c0-0.6-0.4-1-1-1H59c-0.5,0-1,0.4-1,1v1.1C58,304.1,58.5,304.6,59,304.6z' /> <path class='st4' d='M78,331.6h5c0.6,0,1-0.4,1-1v-1.1c0-0.6-0.4-1-1-1h-5c-0.6,0-1,0.4-1,1v1.1C77,331.1,77.4,331.6,78,331.6z'/> <path class='st4' d='M146,334.6h5c0.6,0,1-0.4,1-1v-1.1c0-0.6-0.4-1-1-1h-5c-0.6,0-1,0.4-1,1v1.1C145,334.1,145.4,334.6,146,334.6z' /> <path class='st4' d='M123,283.6h5c0.6,0,1-0.4,1-1v-1.1c0-0.6-0.4-1-1-1h-5c-0.6,0-1,0.4-1,1v1.1C122,283.1,122.4,283.6,123,283.6z' /> <path class='st4' d='M106,316.6h1c0.6,0,1-0.4,1-1v-1.1c0-0.6-0.4-1-1-1h-1c-0.6,0-1,0.4-1,1v1.1C105,316.1,105.4,316.6,106,316.6z' /> <path class='st4' d='M391,321.6h1c0.5,0,1-0.4,1-1v-1.1c0-0.6-0.5-1-1-1h-1c-0.5,0-1,0.4-1,1v1.1C390,321.1,390.5,321.6,391,321.6z' /> <path class='st4' d='M320,325.4h-5c-0.5,0-1,0.4-1,1v1.1c0,0.6,0.5,1,1,1h5c0.5,0,1-0.4,1-1v-1.1C321,325.9,320.5,325.4,320,325.4z' /> <path class='st4' d='M82,262.4h-5c-0.6,0-1,0.4-1,1v1.1c0,0.6,0.4,1,1,1h5c0.6,0,1-0.4,1-1v-1.1C83,262.9,82.6,262.4,82,262.4z'/> <path class='st4' d='M379,283.4h-5c-0.5,0-1,0.4-1,1v1.1c0,0.6,0.5,1,1,1h5c0.5,0,1-0.4,1-1v-1.1C380,283.9,379.5,283.4,379,283.4z' /> <path class='st4' d='M355,325.6h5c0.5,0,1-0.4,1-1v-1.1c0-0.6-0.5-1-1-1h-5c-0.5,0-1,0.4-1,1v1.1C354,325.1,354.5,325.6,355,325.6z' /> <path class='st4' d='M416,327.6h5c0.5,0,1-0.4,1-1v-1.1c0-0.6-0.5-1-1-1h-5c-0.5,0-1,0.4-1,1v1.1C415,327.1,415.5,327.6,416,327.6z' /> <path class='st4' d='M352,260.4h-1c-0.5,0-1,0.4-1,1v1.1c0,0.6,0.5,1,1,1h1c0.5,0,1-0.4,1-1v-1.1C353,260.9,352.5,260.4,352,260.4z' /> <path class='st4' d='M147,265.4h-1c-0.6,0-1,0.4-1,1v1.1c0,0.6,0.4,1,1,1h1c0.6,0,1-0.4,1-1v-1.1C148,265.9,147.6,265.4,147,265.4z' /> <path class='st4' d='M133,304.6h229.3c0.5,0,1-0.4,1-1v-1.1c0-0.6-0.5-1-1-1H133c-0.6,0-1,0.4-1,1v1.1 C132,304.1,132.4,304.6,133,304.6z'/> <g> <circle class='st6' cx='193' cy='242' r='22'/> <rect x='192' y='230' transform='matrix(0.7071 -0.7071 0.7071 0.7071 -114.5914 207.3516)' class='st1' width='2' height='24'/> <rect x='192' y='230' transform='matrix(-0.7071 -0.7071 0.7071 -0.7071 158.3519 549.5915)' class='st1' width='2' height='24'/></g></svg>";

                        context.Response.ContentType = "text/html; charset=utf-8";
                        // The HTML branch always uses 400, including for
                        // UnauthorizedAccessException.
                        context.Response.StatusCode = 400;

                        // The script calls closeLoading on the top window and sets
                        // loadCompletePage when it is defined, so a hosting page that shows a
                        // loading overlay gets it cleared.
                        await context.Response.WriteAsync("<link rel='stylesheet' href='/css/master.css' /><style>body{font-size:14px;}</style><div style='text-align:center;width:100%;height:100%;'><script>window.top.closeLoading(); if (typeof window.top.loadCompletePage !== 'undefined') window.top.loadCompletePage = true; </script>" + iconNotAccess + "<div>");

                        await context.Response.WriteAsync("<h2>عدم امکان اجرای عملیات</h2>\n");
                        // The message is HTML-encoded before it is written, so any markup in an
                        // exception text appears as plain text. The paragraph is right-to-left for
                        // Persian text.
                        await context.Response.WriteAsync("<p style=\"color:#000;direction: rtl;\">" + WebUtility.HtmlEncode(exception) + "</p>\n");
                    }
                });
            });

            // Configure URL rewriting for HTTPS redirects and lowercase URLs
            // Excludes development environment (localhost projects)
            if (!Directory.GetCurrentDirectory().ContainsIgnoreCase("\\projects\\"))
            {
                // The rule reads IsHttps from configuration on each request and also applies the
                // lowercase and home redirects when isUrlToLower is set.
                var rewriteOption = new RewriteOptions();
                rewriteOption.Rules.Add(new HttpsRule(builderObject.Configuration, isUrlToLower));
                app.UseRewriter(rewriteOption);
            }

            app.UseWebMarkupMin();
            app.UseWebOptimizer();

            // Extends the default extension-to-MIME map so that static files with otherwise
            // unknown extensions can still be served. Entries that are already present keep their
            // existing type.
            var provider = new FileExtensionContentTypeProvider();

            if (allowFileExtension != null && allowFileExtension.Length > 0)
            {
                // Allowed upload extensions must include the leading dot, e.g. ".pdf", to match
                // the provider's keys; unknown ones are served as application/octet-stream.
                foreach (var item in allowFileExtension)
                {
                    if (!provider.Mappings.ContainsKey(item))
                    {
                        provider.Mappings[item] = "application/octet-stream";
                    }
                }
            }

            if (!provider.Mappings.ContainsKey(".bak"))
            {
                provider.Mappings[".bak"] = "application/octet-stream";
            }

            if (!provider.Mappings.ContainsKey(".apk"))
            {
                provider.Mappings[".apk"] = "application/vnd.android.package-archive";
            }

            if (!provider.Mappings.ContainsKey(".mkr"))
            {
                provider.Mappings[".mkr"] = "application/octet-stream";
            }

            app.UseStaticFiles(new StaticFileOptions
            {
                ContentTypeProvider = provider,
                OnPrepareResponse = ctx =>
                {
                    var path = ctx.Context.Request.Path;

                    // StartsWithSegments matches whole segments, so "/img/a.png" gets the header
                    // but "/imgs/a.png" does not. The max-age of 31536000 seconds is 365 days.
                    if (path.StartsWithSegments("/image") ||
                        path.StartsWithSegments("/img") ||
                        path.StartsWithSegments("/font"))
                    {
                        ctx.Context.Response.Headers.Append("Cache-Control", "public, max-age=31536000, immutable");
                    }
                }
            });

            // Routing comes before CORS, session and authentication, so the custom middleware
            // below can read the matched endpoint and its metadata.
            app.UseRouting();

            string[] origins = allowedOrigins;
            // CORS with credentials is enabled only for the configured origins; without
            // AllowedOrigins no CORS middleware is added.
            if (origins != null)
            {
                app.UseCors(x =>
                {
                    x.WithOrigins(origins).AllowAnyMethod().AllowAnyHeader().AllowCredentials();
                });
            }

            // Session and authentication come before the custom authentication middleware, which
            // may rely on both.
            app.UseSession();
            app.UseCookiePolicy();
            app.UseAuthentication();
            app.UseAuthorization();

            app.MapControllers();

            if (environment.IsDevelopment() && swaggerMethod != null)
            {
                app.UseSwagger();
                app.UseSwaggerUI(c =>
                {
                    swaggerMethod.UseSwaggerUI(c);
                    c.DisplayRequestDuration();
                });
            }

            // The before-auth hook is added ahead of the custom authentication middleware, so its
            // middleware sees requests before that check.
            middlewareBeforeMethod?.Use(app);

            // For each request this step records a last-request cookie, sets the UI culture and,
            // unless the path looks like a static asset or a hub, calls the authentication hook.
            // It then either stops the request or passes it on, and afterwards may send a request
            // log.
            app.Use(async (context, next) =>
            {
                var culture = new CultureInfo("en-US");
                // The en-US culture fixes the timestamp's digits and calendar, whatever culture is
                // current.
                CookieManager.SetValue("last_request", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", culture));
                var autoAuthenticate = true;
                var endpoint = context.GetEndpoint();
                var path = context.Request.Path.Value;

                // SignalR hub paths skip culture handling, authentication and request logging;
                // they still get the cookie set above.
                if (path.Contains("onlineusershub") || path.Contains("notificationhub"))
                {
                    await next();
                    return;
                }

                // Endpoints marked NoAuthorized still go through the authentication hook, but with
                // noAuthorized true and the attribute's AutoLogin value; without the attribute
                // AutoLogin is passed as false.
                var noAuthorizedAttribute = endpoint?.Metadata.GetMetadata<NoAuthorized>();
                var noAuthorized = noAuthorizedAttribute != null;

                // Defaults the UI culture to Persian; it stays that way for any request that skips
                // authentication.
                System.Globalization.CultureInfo.CurrentUICulture = new("fa");

                var url = context.Request.Path.ToStringEmpty();
                // Authentication is skipped for asset folders and extensions, .well-known paths,
                // endpoints whose text contains "405", hub paths, or when no authenticate hook was
                // given. For example "/js/site.js" is skipped, while "/Home/Index" is
                // authenticated.
                if (!(url.StartsWith("/js/") || url.StartsWith("/css/") || url.StartsWith("/lib/") || url.StartsWith("/images/") || url.StartsWith("/fonts/") ||
                    url.EndsWith(".js") || url.EndsWith(".css") || url.EndsWith(".map") || url.EndsWith(".json") ||
                    url.EndsWith(".png") || url.EndsWith(".jpg") || url.StartsWith("/.well-known/") ||
                    endpoint.ToStringEmpty().Contains("405") || authenticate == null || url.Contains("/onlineusershub", StringComparison.InvariantCultureIgnoreCase) || url.Contains("/notificationhub", StringComparison.InvariantCultureIgnoreCase)))
                {
                    var authenticateResult = await authenticate.AuthenticateMethodAsync(context, noAuthorized, noAuthorizedAttribute?.AutoLogin ?? false);
                    autoAuthenticate = authenticateResult.isAutoAuthenticate;
                    // The hook's language result selects the UI culture: Persian gives "fa", and
                    // any other value gives "en".
                    System.Globalization.CultureInfo.CurrentUICulture = new(authenticateResult.language == DateTimeType.Persian ? "fa" : "en");
                }

                // A false result ends the request here without calling later middleware; the
                // response is whatever the hook already wrote.
                if (!autoAuthenticate)
                {
                    return;
                }

                await next();

                // Record request log, only for successful requests (2xx status codes)
                if (context.Response.StatusCode >= 200 && context.Response.StatusCode < 300 && app.Configuration.GetSection("IsRequestLog").Get<bool>())
                {
                    var pathForLog = $"{ContextManager.BaseUrlAddress}{context.Request.Path.Value.ToStringEmpty()}".ToLower();
                    // Only GET requests that are not stylesheets, scripts, images or the captcha
                    // image are logged. The path is lowercased first, so "/Site.CSS" is also
                    // excluded.
                    if (context.Request.Method.EqualsIgnoreCase("GET") && pathForLog.EndsWith(".css") == false && pathForLog.EndsWith(".js") == false && pathForLog.EndsWith(".svg") == false && pathForLog.EndsWith(".png") == false && pathForLog.EndsWith(".jpg") == false && pathForLog.EndsWith("captchaimage") == false)
                    {
                        try
                        {
                            await RecordLogAsync(app.Configuration);
                        }
                        catch
                        {
                            // Fail silently to ensure logging doesn't break the main request
                        }
                    }
                }
            });

            // The after-auth hook's middleware runs only for requests that passed the
            // authentication step.
            middlewareAfterMethod?.Use(app);

            if (isRazorPage)
            {
                app.MapRazorPages();
            }

            // The conventional route maps "/" to Home/Index; extra routes from the hook are added
            // after it.
            app.MapControllerRoute(
                name: "default",
                pattern: "{controller=Home}/{action=Index}/{id?}");

            mapControllerRoute?.MapControllerRoute(app);

            // Init runs after the pipeline is fully built and before the host starts accepting
            // requests.
            serviceMethod?.Init(app.Services);

            await app.RunAsync();
        }

        /// <summary>
        /// Posts a visit record for the current request to a remote logging API. Requests to
        /// localhost are skipped, and the referrer is reduced to an external host name or dropped
        /// when it points to the same site.
        /// </summary>
        private static async Task RecordLogAsync(Microsoft.Extensions.Configuration.IConfiguration configuration)
        {
            if (ContextManager.HttpContext?.Request.Host.Host == "localhost")
            {
                return;
            }

            var referrer = GetReferrer();

            if (referrer != null)
            {
                // Only absolute http or https referrers are rewritten. Values taken from ref or
                // utm_source are usually not absolute URIs and are sent unchanged.
                if (Uri.TryCreate(referrer, UriKind.Absolute, out var referrerUri))
                {
                    if (referrerUri.Scheme == Uri.UriSchemeHttp || referrerUri.Scheme == Uri.UriSchemeHttps)
                    {
                        // A referrer whose host ends with the current Host value counts as
                        // internal and becomes null; any other host is reduced to its host name,
                        // which drops the path and query.
                        if (referrerUri.Host.EndsWithIgnoreCase(ContextManager.HttpContext.Request.Host.Value))
                        {
                            referrer = null;
                        }
                        else
                        {
                            referrer = referrerUri.Host;
                        }
                    }
                }
            }

            // The payload carries type 1, the site host, the full base URL plus path, the referrer
            // and the client IP as device.
            var deviceInfo = new
            {
                Type = 1,
                Site = ContextManager.HttpContext.Request.Host.Value,
                Name = $"{ContextManager.BaseUrlAddress}{ContextManager.HttpContext.Request.Path.Value.ToStringEmpty()}",
                Referrer = referrer,
                Device = Tools.GetUserIp()
            };

            // The endpoint is a configured base address plus a fixed path, and the Authorization
            // header carries a token taken from configuration.
            var url = $"{configuration.GetSection("EdeskAddress").Get<string>()}/api/s3suite/Log/RecordLog/Create";
            _ = await TeamTools.ExecuteWebApiAsync<object>(url, deviceInfo, headers: new Dictionary<string, string> { { "Authorization", configuration.GetSection("Configuration:TalrozaToken").Get<string>() } }, anonymousToken: true);
        }

        /// <summary>
        /// Picks the visit source in order of precedence: the Referer header, then the ref query
        /// value, then utm_source, else null.
        /// </summary>
        private static string GetReferrer()
        {
            var httpContext = ContextManager.HttpContext;

            // 1. Get referrer from HTTP header (standard way)
            if (httpContext.Request.Headers.TryGetValue("Referer", out var referer) && !StringValues.IsNullOrEmpty(referer))
            {
                return referer.ToString();
            }

            // 2. Support referrer from query string (for campaign)
            var queryRef = httpContext.Request.Query["ref"];
            if (queryRef.IsNotEmpty())
            {
                return queryRef.ToString();
            }

            // 3. Support UTM parameters
            var utmSource = httpContext.Request.Query["utm_source"];
            if (utmSource.IsNotEmpty())
            {
                return utmSource.ToString();
            }

            return null;
        }

        // === Security Helpers ===
        private static bool IsSafeStaticFile(string path, IWebHostEnvironment env)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            // Allow only safe static file extensions
            var allowedExtensions = new[] { ".js", ".css", ".map", ".png", ".jpg", ".gif", ".ico" };
            if (!Array.Exists(allowedExtensions, ext => path.EndsWith(ext, StringComparison.OrdinalIgnoreCase)))
            {
                return false;
            }

            // Ensure file exists under wwwroot
            var baseDir = env.WebRootPath;
            var filePath = path.TrimStart('/');

            var fullPath = Path.Combine(baseDir, filePath);
            return File.Exists(fullPath);
        }

        private static void OnShutdown()
        {
        }

        /// <summary>
        /// Appends one exception entry to the XML error log. The work happens in a local async
        /// function whose task is returned; any exception inside it ends the write without reaching
        /// the caller.
        /// </summary>
        public static Task WriteExceptionToXmlAsync(string message, string description, string url, string parameters)
        {
            return WriteExceptionToXmlAsync2();
            async Task WriteExceptionToXmlAsync2()
            {
                try
                {
                    // Only description, url and parameters are defaulted to empty strings. A null
                    // message makes SetValue throw, so no entry is written.
                    description ??= "";
                    url ??= "";
                    parameters ??= "";

                    // The log file must already exist and be valid XML. Entries are added under
                    // its "root" element, and if that element is missing the file is saved back
                    // with no new entry.
                    var path = await ConfigManager<TConfig>.ErrorLogFilePhysicallyAddressAsync();
                    XDocument doc = XDocument.Load(path);
                    XElement root = doc.Element("root");

                    XElement exceptionElement = new("exception");
                    XElement userCode = new("userCode");
                    XElement userName = new("userName");
                    XElement lockSerial = new("lockSerial");
                    XElement id = new("id");

                    var loginInfo = TokenManager<IDictionary<string, object>>.LoginInfo;
                    var serial = "";
                    // When no one is logged in, the id, user code and user name elements stay
                    // empty.
                    if (loginInfo != null)
                    {
                        var guid = Guid.NewGuid();
                        // Each looked-up key must exist in the login dictionary, otherwise the
                        // indexer throws and the entry is dropped. The L-suffixed keys are read
                        // only when the primary value is empty.
                        var code = loginInfo["UserCode"].ToStringEmpty() ?? "";
                        var name = loginInfo["UserName"].ToStringEmpty() ?? "";
                        serial = loginInfo["LockSerial"].ToStringEmpty() ?? "";

                        if (code.IsEmpty())
                        {
                            code = loginInfo["UserCodeL"].ToStringEmpty() ?? "";
                        }

                        if (name.IsEmpty())
                        {
                            name = loginInfo["UserNameL"].ToStringEmpty() ?? "";
                        }

                        userCode.SetValue(code);
                        userName.SetValue(name);
                        lockSerial.SetValue(serial);
                        id.SetValue(guid);
                    }

                    XElement time = new("time");
                    time.SetValue(DateTime.Now.GetFullTime());

                    XElement messageElement = new("message");
                    messageElement.SetValue(message);

                    XElement descriptionElement = new("description");
                    descriptionElement.SetValue(description);

                    XElement urlElement = new("url");
                    urlElement.SetValue(url);

                    XElement parametersElement = new("parameters");
                    parametersElement.SetValue(parameters);

                    exceptionElement.Add(id);
                    exceptionElement.Add(userCode);
                    exceptionElement.Add(userName);
                    exceptionElement.Add(time);
                    exceptionElement.Add(messageElement);
                    exceptionElement.Add(descriptionElement);
                    exceptionElement.Add(urlElement);
                    exceptionElement.Add(parametersElement);

                    // lockSerial is added only when the login info carries a non-empty serial; the
                    // other elements are always present in a fixed order.
                    if (serial.IsNotEmpty())
                    {
                        exceptionElement.Add(lockSerial);
                    }

                    root?.Add(exceptionElement);

                    doc.Save(path);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// A rewrite rule that checks each request in order: home-page and lowercase redirects for
        /// GET requests when lowercasing is enabled, then an HTTP-to-HTTPS redirect.
        /// </summary>
        public class HttpsRule : IRule
        {
            /// <summary>
            /// Configuration that is read on every request for the IsHttps flag.
            /// </summary>
            private readonly Microsoft.Extensions.Configuration.IConfiguration cm;
            /// <summary>
            /// Set from isUrlToLower; it turns the GET-only home and lowercase redirects on or off.
            /// </summary>
            private readonly bool cn;

            public HttpsRule(Microsoft.Extensions.Configuration.IConfiguration configuration, bool isUrlToLower)
            {
                cm = configuration;
                cn = isUrlToLower;
            }

            public void ApplyRule(RewriteContext context)
            {
                // HTTPS redirects apply only when IsHttps is true and the host is a name rather
                // than an IP address, so direct IP access stays on HTTP.
                var httpsRedirect = cm.GetSection("IsHttps").Get<bool>() && IsIpAddress(context.HttpContext.Request.Host.Value).Not();
                var request = context.HttpContext.Request;
                if (cn)
                {
                    if (request.Method.Equals("get", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // build full URL without www
                        var urlBuilder = new StringBuilder();
                        var expectedUrl = httpsRedirect
                            ? urlBuilder.Append("https://").Append(request.Host.Host.Replace("www.", "")).Append(request.PathBase).Append(request.Path).Append(request.QueryString).ToString()
                            : UriHelper.GetEncodedUrl(request);

                        // decode url for case checks
                        var decodedUrl = WebUtility.UrlDecode(expectedUrl);

                        // redirect /home to /
                        if (request.Path.Value.Equals("/home", StringComparison.InvariantCultureIgnoreCase) ||
                            request.Path.Value.Equals("/home/", StringComparison.InvariantCultureIgnoreCase) || request.Path.Value.Equals("/home/index", StringComparison.InvariantCultureIgnoreCase))
                        {
                            context.HttpContext.Response.StatusCode = 301;
                            context.HttpContext.Response.Redirect("/");
                            context.Result = RuleResult.EndResponse;
                            return;
                        }

                        // redirect to lowercase url
                        if (!expectedUrl.Contains("/img/") && decodedUrl.Split("?")[0].Any(char.IsUpper))
                        {
                            var queryIndex = expectedUrl.IndexOf('?');
                            var lowerLrl = queryIndex < 0 ? expectedUrl.ToLower() : expectedUrl.Substring(0, queryIndex).ToLower() + expectedUrl.Substring(queryIndex);

                            // کد 301 برای هدایت دائمی به URL نرمال شده
                            context.HttpContext.Response.StatusCode = 301;
                            context.HttpContext.Response.Redirect(lowerLrl);
                            context.Result = RuleResult.EndResponse;
                            return;
                        }
                    }
                }
                // Reached for non-GET requests, or when no earlier redirect fired. It swaps the
                // scheme of the full encoded URL and keeps the host, path and query.
                if (httpsRedirect && request.Scheme == "http")
                {
                    var newUrl = UriHelper.GetEncodedUrl(request).Replace("http://", "https://");
                    context.HttpContext.Response.Redirect(newUrl);
                    context.Result = RuleResult.EndResponse;
                }
            }

            private static bool IsIpAddress(string host)
            {
                // The port is cut off at the first colon before the check. "localhost:5000"
                // becomes "localhost", a DNS name, while a dotted IPv4 host with a port is
                // recognized as an IP address.
                return Uri.CheckHostName(host.Split(':')[0]) is UriHostNameType.IPv4 or UriHostNameType.IPv6;
            }
        }
    }
}
