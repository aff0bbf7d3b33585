using System.Data;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.Json;
using ClosedXML.Excel;

namespace Utils;

public class TeamTools
{
    private static readonly HttpClient Client = new() { Timeout = TimeSpan.FromMinutes(5) };

    private static readonly JsonSerializerOptions JsonOptions = new() { PropertyNamingPolicy = null, PropertyNameCaseInsensitive = true };

    /// <summary>
    /// پیام خطای برگشتی سرویس ها
    /// </summary>
    public class ErrorMessageModel
    {
        public string Message { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// ارسال data به صورت JSON به آدرس url و خواندن پاسخ JSON به صورت T.
    /// token در سرآیند X-User-Token می رود؛ اگر داده نشود و anonymousToken نباشد توکن کاربر جاری فرستاده می شود.
    /// authType و authKey سرآیند Authorization را می سازند (basic: authKey به base64).
    /// method پیش فرض POST و timeoutSeconds زمان انتظار است.
    /// </summary>
    public static async Task<T> ExecuteWebApiAsync<T>(string url, object data, string token = null, string method = null, int? timeoutSeconds = null,
        string authType = null, string authKey = null, bool anonymousToken = false, Dictionary<string, string> headers = null)
    {
        using var request = new HttpRequestMessage(new HttpMethod(method.IsEmpty() ? "POST" : method.ToUpperInvariant()), url);

        if (data != null && request.Method != HttpMethod.Get)
        {
            var json = data as string ?? JsonSerializer.Serialize(data, JsonOptions);
            request.Content = new StringContent(json, Encoding.UTF8, "application/json");
        }

        var userToken = token ?? (anonymousToken ? null : ContextManager.UserToken);
        if (userToken.IsNotEmpty())
        {
            request.Headers.TryAddWithoutValidation("X-User-Token", userToken);
        }

        if (authType.IsNotEmpty())
        {
            var key = authType.EqualsIgnoreCase("basic") ? Convert.ToBase64String(Encoding.UTF8.GetBytes(authKey ?? "")) : authKey;
            request.Headers.Authorization = new AuthenticationHeaderValue(authType.EqualsIgnoreCase("basic") ? "Basic" : authType, key);
        }

        if (headers != null)
        {
            foreach (var header in headers)
            {
                request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
        }

        using var cts = timeoutSeconds > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds.Value)) : new CancellationTokenSource();
        using var response = await Client.SendAsync(request, cts.Token);
        var content = await response.Content.ReadAsStringAsync(cts.Token);

        if (response.IsSuccessStatusCode.Not())
        {
            ErrorMessageModel error = null;
            try
            {
                error = JsonSerializer.Deserialize<ErrorMessageModel>(content, JsonOptions);
            }
            catch (JsonException)
            {
            }

            throw new HttpRequestException(error?.Message.IsNotEmpty() == true ? error.Message : $"{(int)response.StatusCode} {response.ReasonPhrase}: {content}", null, response.StatusCode);
        }

        if (content.IsEmpty())
        {
            return default;
        }

        if (typeof(T) == typeof(string) && content.TrimStart().StartsWith('"').Not())
        {
            return (T)(object)content;
        }

        return JsonSerializer.Deserialize<T>(content, JsonOptions);
    }

    /// <summary>
    /// رونوشت کامل (عمیق) شی به نوع T با ویژگی های هم نام
    /// </summary>
    public static T MappingModel<T>(object model) => model.MappingModel<T>();

    /// <summary>
    /// مقدار یک پارامتر از داده ارسالی؛ داده JSON یا به شکل name=value&amp;...
    /// </summary>
    public static string GetParameterValue(string data, string name)
    {
        if (data.IsEmpty())
        {
            return null;
        }

        var text = data.Trim();
        if (text.StartsWith('{'))
        {
            try
            {
                using var doc = JsonDocument.Parse(text);
                foreach (var property in doc.RootElement.EnumerateObject())
                {
                    if (property.Name.EqualsIgnoreCase(name))
                    {
                        return property.Value.ValueKind == JsonValueKind.String ? property.Value.GetString() : property.Value.GetRawText();
                    }
                }

                return null;
            }
            catch (JsonException)
            {
            }
        }

        foreach (var part in text.TrimStart('?').Split('&'))
        {
            var index = part.IndexOf('=');
            var key = index < 0 ? part : part[..index];
            if (WebUtility.UrlDecode(key).EqualsIgnoreCase(name))
            {
                return index < 0 ? string.Empty : WebUtility.UrlDecode(part[(index + 1)..]);
            }
        }

        return null;
    }

    /// <summary>
    /// دسترسی به اینترنت: شبکه فعال و پاسخ نام دامنه در 3 ثانیه
    /// </summary>
    public static bool IsInternetConnected()
    {
        if (NetworkInterface.GetIsNetworkAvailable().Not())
        {
            return false;
        }

        try
        {
            var task = Dns.GetHostAddressesAsync("www.microsoft.com");
            return task.Wait(TimeSpan.FromSeconds(3)) && task.Result.Length > 0;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// ارسال نامه sender به receivers از راه سرور smtpServer؛ نام کاربری نشانی فرستنده است
    /// </summary>
    public static async Task SendEmailAsync(MailMessage sender, string password, IEnumerable<string> receivers, string smtpServer, int port)
    {
        foreach (var receiver in receivers ?? Enumerable.Empty<string>())
        {
            if (receiver.IsNotEmpty())
            {
                sender.To.Add(receiver);
            }
        }

        using var smtp = new SmtpClient(smtpServer, port)
        {
            EnableSsl = port != 25,
            DeliveryMethod = SmtpDeliveryMethod.Network,
            UseDefaultCredentials = false,
            Credentials = new NetworkCredential(sender.From?.Address, password)
        };

        await smtp.SendMailAsync(sender);
    }

    /// <summary>
    /// اولین برگه فایل اکسل به جدول؛ با hasHeader سطر اول نام ستون ها است
    /// </summary>
    public static DataTable ImportExcel(byte[] file, bool hasHeader = true) => file.ImportExcel(hasHeader);
}

public static class ExcelExtensions
{
    /// <summary>
    /// جدول به فایل اکسل fileName (پوشه آن ساخته می شود) و برگرداندن همان مسیر.
    /// columns (نام ها با , جدا) ستون ها و ترتیب آن ها را می گوید و captions (به همان ترتیب) عنوان آن ها را؛ بدون آن ها همه ستون ها با نام خودشان.
    /// sheetName نام برگه و addRowNumber ستون «ردیف» در آغاز؛ برگه راست به چپ است.
    /// </summary>
    public static string ExportExcel(this DataTable table, string fileName, string columns, string captions, string sheetName, bool addRowNumber)
    {
        var names = columns.IsEmpty()
            ? table.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToList()
            : columns.Split(',').Select(x => x.Trim()).ToList();
        var titles = captions.IsEmpty() ? [] : captions.Split(',').Select(x => x.Trim()).ToList();
        var exported = names.Select((name, index) => (name, title: index < titles.Count && titles[index].IsNotEmpty() ? titles[index] : name))
            .Where(x => table.Columns.Contains(x.name))
            .ToList();

        using var workbook = new XLWorkbook();
        var sheet = workbook.Worksheets.Add(sheetName.IsEmpty() ? "Sheet1" : sheetName);
        sheet.RightToLeft = true;
        var first = addRowNumber ? 2 : 1;
        if (addRowNumber)
        {
            sheet.Cell(1, 1).Value = "ردیف";
        }

        for (var c = 0; c < exported.Count; c++)
        {
            sheet.Cell(1, first + c).Value = exported[c].title;
        }

        for (var r = 0; r < table.Rows.Count; r++)
        {
            if (addRowNumber)
            {
                sheet.Cell(r + 2, 1).Value = r + 1;
            }

            for (var c = 0; c < exported.Count; c++)
            {
                var value = table.Rows[r][exported[c].name];
                sheet.Cell(r + 2, first + c).Value = value is null or DBNull ? Blank.Value : XLCellValue.FromObject(value);
            }
        }

        sheet.Row(1).Style.Font.Bold = true;
        sheet.Columns().AdjustToContents();
        var folder = Path.GetDirectoryName(fileName);
        if (folder.IsNotEmpty())
        {
            Directory.CreateDirectory(folder);
        }

        workbook.SaveAs(fileName);
        return fileName;
    }

    /// <summary>
    /// اولین برگه فایل اکسل به جدول متنی؛ سطر اول نام ستون ها (خانه خالی یا تکراری: Column1، Column2 ...)؛ بدون hasHeader سطر اول در داده ها هم می ماند
    /// </summary>
    public static DataTable ImportExcel(this byte[] file, bool hasHeader = true)
    {
        var table = new DataTable();
        if (file == null || file.Length == 0)
        {
            return table;
        }

        using var stream = new MemoryStream(file);
        using var workbook = new XLWorkbook(stream);
        var sheet = workbook.Worksheets.First();
        var range = sheet.RangeUsed();
        if (range == null)
        {
            return table;
        }

        var columnCount = range.ColumnCount();
        var rows = range.RowsUsed().ToList();
        var first = 0;
        if (rows.Count > 0)
        {
            for (var c = 1; c <= columnCount; c++)
            {
                var name = rows[0].Cell(c).GetString().Trim();
                if (name.IsEmpty() || table.Columns.Contains(name))
                {
                    name = "Column" + c;
                }

                table.Columns.Add(name, typeof(string));
            }

            first = hasHeader ? 1 : 0;
        }
        else
        {
            for (var c = 1; c <= columnCount; c++)
            {
                table.Columns.Add("Column" + c, typeof(string));
            }
        }

        for (var r = first; r < rows.Count; r++)
        {
            var row = table.NewRow();
            for (var c = 1; c <= columnCount; c++)
            {
                row[c - 1] = rows[r].Cell(c).GetString();
            }

            table.Rows.Add(row);
        }

        return table;
    }
}
