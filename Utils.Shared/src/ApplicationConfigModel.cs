/*
 * Holds application-wide settings as plain properties, most with defaults, so a new instance is
 * usable before any values are bound to it. The generic Configuration slot carries an
 * application-specific settings object. The nested policy and hub objects start as empty
 * instances. PasswordPolicyLevelModel works out a minimum password length from its level.
 */
using System.Collections.Generic;
using RENNOTIA.Shared.Common.Enums;
using RENNOTIA.Shared.Common.Models;

namespace Utils
{
    public class ApplicationConfigModel<T> where T : new()
    {
        public bool IsHttps { get; set; }
        public bool IsCloud { get; set; }
        public string Environment { get; set; } = "Development";
        public bool IsRecordLog { get; set; }
        public bool IsMultiLanguage { get; set; }
        public bool IsNewBootstrapVersion { get; set; }

        public string ApiAddress { get; set; } = "https://api.provider.example";
        public string TokenSmsService { get; set; }
        public string EdeskAddress { get; set; } = "https://edesk.company.example";
        public string TalrozaToken { get; set; } = "<API_KEY>";
        public string TalrozaEdeskToken { get; set; } = "";
        public string PortalAddress { get; set; } = "http://ecare.provider.example";
        public CaptchaType CaptchaType { get; set; }
        public string CloudBackUpPath { get; set; } = @"F:\Temp";
        public string TalrozaPortalAddress { get; set; } = @"https://portal.company.example";
        public int CodeSmsService { get; set; } = 2;
        public string FromEmailAddress { get; set; } = "info@company.example";
        public string FromEmailPass { get; set; } = "<EMAIL_PASSWORD>";
        public PasswordPolicyLevelModel PasswordPolicyLevel { get; set; } = new();
        public UploadFilePolicyModel UploadFilePolicy { get; set; } = new();
        public PasswordPolicyModel PasswordPolicy { get; set; } = new();

        /// <summary>
        /// The new() constraint on T is what lets this start as a fresh T, so Configuration is not
        /// null unless something assigns null to it.
        /// </summary>
        public T Configuration { get; set; } = new();
        public OnlineUsersHubModel OnlineUsersHub { get; set; } = new();

        /// <summary>
        /// Starts as an empty list rather than null, so callers can enumerate it without a null
        /// check.
        /// </summary>
        public List<ConnectionSectionModel> ConnectionSections { get; set; } = new();
    }

    public class OnlineUsersHubModel
    {
        public string OnConnect { get; set; }
        public string OnDisconnect { get; set; }
        public string OnExpired { get; set; }
    }

    public class PasswordPolicyLevelModel
    {
        public int PolicyTypeLevel { get; set; }
        /// <summary>
        /// Levels above 2 give 8, exactly 2 gives 5, and anything lower, including 0 or negatives,
        /// gives 1; for example, level 3 gives 8 and level 1 gives 1.
        /// </summary>
        public int MinLengthPass => PolicyTypeLevel > 2 ? 8 : PolicyTypeLevel >= 2 ? 5 : 1;
        /// <summary>
        /// Has no setter, so every instance reports 99.
        /// </summary>
        public int MaxLengthPass { get; } = 99;
    }
}
