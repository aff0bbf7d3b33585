/*
 * Finds the error-log folder and today's error-log file under the content root, and loads
 * appSettings.json into a typed configuration model. Every path is built from
 * ContextManager.ContentRootPath, so that value must be set before any member here is called.
 * GetConfigInfoListAsync returns the model it loads but does not assign it to ApplicationConfig.
 */
using System.Globalization;
using System.Text.Json;

namespace Utils;

public class ConfigManager<TConfig> where TConfig : new()
{
    public static ApplicationConfigModel<TConfig> ApplicationConfig = default!;

    /// <summary>
    /// Each read creates the folder if it is missing and then returns its path;
    /// DirectoryInfo.Create does nothing when the folder already exists.
    /// </summary>
    public static string ErrorLogFolderPhysicallyAddress
    {
        get
        {
            var folderPath = Path.Combine(ContextManager.ContentRootPath, "error_log");
            var dirInfo = new DirectoryInfo(folderPath);
            dirInfo.Create();
            return folderPath;
        }
    }

    /// <summary>
    /// The file is named after today's Persian calendar date, with month and day zero-padded (month
    /// 5 and day 9 become 05 and 09). A missing file is first written with an XML declaration and
    /// an empty root element.
    /// </summary>
    public async static Task<string> ErrorLogFilePhysicallyAddressAsync()
    {
        var dateTime = DateTime.Now;
        var calendar = new PersianCalendar();
        var shamsiDate = $"{calendar.GetYear(dateTime)}-{calendar.GetMonth(dateTime).ToString().PadLeft(2, '0')}-{calendar.GetDayOfMonth(dateTime).ToString().PadLeft(2, '0')}";
        var filePath = Path.Combine(ContextManager.ContentRootPath, "error_log", shamsiDate + ".xml");

        new FileInfo(filePath).Directory?.Create();

        if (File.Exists(filePath) == false)
        {
            await File.WriteAllTextAsync(filePath, "<?xml version=\"1.0\" encoding=\"utf-8\"?><root></root>");
        }

        return filePath;
    }

    /// <summary>
    /// When appSettings.json is absent, a default model is returned. Otherwise each connection
    /// section gets its list position as ServerIndex, and its Password is replaced by the
    /// DecodeStringDotNet result.
    /// </summary>
    public async static Task<ApplicationConfigModel<TConfig>> GetConfigInfoListAsync()
    {
        var appConfig = new ApplicationConfigModel<TConfig>();

        var filePath = Path.Combine(ContextManager.ContentRootPath, "appSettings.json");

        if (File.Exists(filePath))
        {
            appConfig = JsonSerializer.Deserialize<ApplicationConfigModel<TConfig>>(await File.ReadAllTextAsync(filePath))!;

            for (byte b = 0; b < appConfig.ConnectionSections.Count; b++)
            {
                appConfig.ConnectionSections[b].ServerIndex = b;
                appConfig.ConnectionSections[b].Password = appConfig.ConnectionSections[b].Password.DecodeStringDotNet();
            }
        }

        return appConfig;
    }
}
