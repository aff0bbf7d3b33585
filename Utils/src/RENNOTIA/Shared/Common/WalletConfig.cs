/*
 * Picks a notification hub address for a caller key from a fixed set of choices, then appends a
 * fixed serial as its token or code query value. Keys are matched through ToLower, so a null key
 * throws there. Only one key uses the configured site address; the others return fixed strings.
 */
using Microsoft.Extensions.Configuration;

namespace RENNOTIA.Shared.Common
{
    /// <summary>
    /// این کلاس باید با پروژه کیف پول هماهنگی داشته باشد </br>
    /// this class should be in sync with the wallet project
    /// </summary>
    public class WalletConfig
    {
        /// <summary>
        /// آدرس دستگاه گیرنده پیام را از تنظیمات فعلی فعلی به دست می آورد  </br>
        /// The message receiving device address from the current settings
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="key">کلیدی که در appsettings وجود دارد</param>
        /// <returns></returns>
        public static string GetNotifyUrl(Microsoft.Extensions.Configuration.IConfiguration configuration, string key)
        {
            string serial = "NOTIFY_TOKEN_PLACEHOLDER";
            // Reads ValtelixSiteAddress from configuration and falls back to a default. The value
            // is joined with no separator, so it must end with a slash.
            string url = configuration.GetSection("ValtelixSiteAddress").Get<string>() ?? "https://www.portal.example/";
            // Matching is exact after lowering, so a key with surrounding spaces matches nothing
            // and falls through to the end.
            if (key.ToLower() == "gheyassite")
            {
                return url + "notificationhub?token=" + serial;
            }
            else if (key.ToLower() == "gheyassite1")
            {
                return "http://localhost:6850/notificationhub?token=" + serial;
            }
            else if (key.ToLower() == "gheyasapp1")
            {
                // Some branches pass the serial as code instead of token.
                return "http://localhost:18747/notificationhub?code=" + serial;
            }
            else if (key.ToLower() == "gheyasapp2")
            {
                return "https://test.portal.example/notificationhub?code=" + serial;
            }
            else if (key.ToLower() == "gheyasapp")
            {
                return "https://web.portal.example/notificationhub?token=" + serial;
            }
            else if (key.ToLower() == "gheyassite2")
            {
                return "https://www.portal.example/notificationhub?token=" + serial;
            }
            else if (key.ToLower() == "gheyassite3")
            {
                return "https://new.portal.example/notificationhub?token=" + serial;
            }
            else if (key.ToLower() == "valtelix")
            {
                return "https://test.portal.example/notificationHub?code=" + serial;
            }
            // Any unknown key gets an empty string, not an exception.
            return "";
        }

        /// <summary>
        /// GP نرخ تبدیل تعداد پایه به 
        /// </summary>
        public static int GpRate { get { return 1; } }
    }
}
