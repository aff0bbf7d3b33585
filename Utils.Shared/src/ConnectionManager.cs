using System.Text.Json;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Configuration;

namespace Utils;

/// <summary>
/// اتصال به پایگاه داده کاربر جاری بر پایه بخش ConnectionSections تنظیمات
/// </summary>
public class ConnectionManager
{
    /// <summary>
    /// سرور serverIndex (پیش فرض 0) از ConnectionSections؛ در فضای ابری پایگاه داده "G" + lockSerial است
    /// </summary>
    public static ConnectionSectionModel GetConnectionSection(int? serverIndex, string lockSerial)
    {
        var sections = AppConfigurationManager.Configuration?.GetSection("ConnectionSections").Get<List<ConnectionSectionModel>>() ?? new List<ConnectionSectionModel>();
        var index = serverIndex ?? 0;
        if (index < 0 || index >= sections.Count)
        {
            throw new InvalidOperationException("سرور " + index + " در ConnectionSections تعریف نشده است.");
        }

        var section = sections[index];
        section.ServerIndex = index;
        if ((ContextManager.IsCloud || AppConfigurationManager.AppSettings.IsCloud) && lockSerial.IsNotEmpty())
        {
            section.Database = "G" + lockSerial;
        }

        return section;
    }

    /// <summary>
    /// Makes the connection from its connection string; set at start to the program's one place
    /// that makes connections (a SqlConnection unless a setting names the stand-in).
    /// </summary>
    public static Func<string, System.Data.Common.DbConnection>? Create { get; set; }

    /// <summary>
    /// اتصال (باز نشده) به پایگاه داده کاربر جاری (از توکن X-User-Token)؛ isTransactional=false اتصال را در تراکنش جاری شرکت نمی دهد
    /// </summary>
    public static System.Data.Common.DbConnection GetConnection(bool isTransactional = true)
    {
        int? serverIndex = null;
        string lockSerial = null;
        string database = null;

        var token = ContextManager.UserToken;
        if (token.IsNotEmpty() && token.TrimStart().StartsWith('{'))
        {
            using var doc = JsonDocument.Parse(token);
            foreach (var property in doc.RootElement.EnumerateObject())
            {
                if (property.Name.EqualsIgnoreCase("ServerIndex") && property.Value.ValueKind == JsonValueKind.Number)
                {
                    serverIndex = property.Value.GetInt32();
                }
                else if (property.Name.EqualsIgnoreCase("LockSerial") && property.Value.ValueKind == JsonValueKind.String)
                {
                    lockSerial = property.Value.GetString();
                }
                else if (property.Name.EqualsIgnoreCase("Database") && property.Value.ValueKind == JsonValueKind.String)
                {
                    database = property.Value.GetString();
                }
            }
        }

        var section = GetConnectionSection(serverIndex, lockSerial);
        var builder = new SqlConnectionStringBuilder
        {
            DataSource = section.Server,
            InitialCatalog = database.IsNotEmpty() ? database : section.Database.IsNotEmpty() ? section.Database : "master",
            UserID = section.User,
            Password = section.Password.DecodeStringDotNet(),
            MultipleActiveResultSets = true,
            TrustServerCertificate = true,
            Enlist = isTransactional
        };

        return Create?.Invoke(builder.ConnectionString) ?? new SqlConnection(builder.ConnectionString);
    }
}
