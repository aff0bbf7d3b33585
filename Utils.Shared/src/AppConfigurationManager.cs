using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Utils;

/// <summary>
/// تنظیمات برنامه (بخش Configuration فایل appsettings.json)
/// </summary>
public class AppConfigurationManager
{
    private static IConfiguration _configuration;

    /// <summary>
    /// تنظیمات برنامه: از سرویس های درخواست جاری و در غیر این صورت از appsettings.json پوشه برنامه
    /// </summary>
    public static IConfiguration Configuration
    {
        get
        {
            var fromRequest = ContextManager.HttpContextAccessor?.HttpContext?.RequestServices?.GetService<IConfiguration>();
            if (fromRequest != null)
            {
                return fromRequest;
            }

            return _configuration ??= new ConfigurationBuilder()
                .SetBasePath(ContextManager.ContentRootPath.IsNotEmpty() ? ContextManager.ContentRootPath : AppContext.BaseDirectory)
                .AddJsonFile("appsettings.json", optional: true)
                .Build();
        }
        set => _configuration = value;
    }

    public static AppSettingsModel AppSettings => Configuration?.GetSection("Configuration").Get<AppSettingsModel>() ?? new AppSettingsModel();
}

/// <summary>
/// بخش Configuration تنظیمات
/// </summary>
public class AppSettingsModel
{
    public string ApiAddress { get; set; }

    /// <summary>
    /// زمان پایان نشست به دقیقه
    /// </summary>
    public int SessionTimeout { get; set; } = 20;

    /// <summary>
    /// بیشترین حجم فایل پیوست به بایت
    /// </summary>
    public long UploadSize { get; set; }

    public bool IsCloud { get; set; }

    public bool IsDemo { get; set; }

    public bool Wallet { get; set; }

    public string SsoAddress { get; set; }
}
