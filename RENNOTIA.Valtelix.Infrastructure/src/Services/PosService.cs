/*
 * Runs a card payment on a networked terminal through three posts: a password-grant token from the
 * identity address, a transaction identifier, and the start-payment request for a terminal and
 * price. Send chains these calls and stops with a generic translated error if the token or
 * identifier comes back empty. The final step's reply becomes the result, and GetErrorDescription
 * turns provider error codes into translated text. Endpoint addresses are read from configuration
 * on every access, and all posts go through ExecuteWebApiAsync, which throws ApplicationException
 * on a non-success status with a body, so those exceptions reach Send's caller.
 */
using Microsoft.Extensions.Configuration;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Treasury;
using RENNOTIA.Valtelix.Application.Responses;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Services;

public class PosService : IPosService
{
    private readonly ITranslate _translate;
    private readonly IConfiguration _configuration;
    /// <summary>
    /// Addresses of the terminal provider, from Configuration:PcPosAddress and Configuration:PcPosIdentityAddress.
    /// </summary>
    private string StartPaymentUrl => _configuration.GetSection("Configuration")["PcPosAddress"] + "/v1/PcPosTransaction/StartPayment";
    private string GetIdentifierUrl => _configuration.GetSection("Configuration")["PcPosAddress"] + "/v1/PcPosTransaction/ReciveIdentifier";
    private string GetTokenUrl => _configuration.GetSection("Configuration")["PcPosIdentityAddress"] + "/connect/token";

    public PosService(ITranslate translate, IConfiguration configuration)
    {
        _translate = translate;
        _configuration = configuration;
    }

    /// <summary>
    /// Each step needs the output of the one before it: the identifier request is authorized with
    /// the token, and the payment request needs both. A null or empty value from either helper ends
    /// the call before any payment starts.
    /// </summary>
    public async Task<BaseCommandResponse<PosResultDto>> Send(string username, string password, string terminalId, long price)
    {
        var result = new BaseCommandResponse<PosResultDto>();

        var token = await GetTokenAsync(username, password);
        if (token.IsEmpty())
        {
            result.Error = true;
            result.Message = _translate.GetValue("خطا");
            return result;
        }

        var identifier = await GetIdentifierAsync(token);
        if (identifier.IsEmpty())
        {
            result.Error = true;
            result.Message = _translate.GetValue("خطا");
            return result;
        }

        result = await StartPaymentAsync(token, identifier, terminalId, price);
        return result;
    }



    private async Task<string> GetTokenAsync(string username, string password)
    {
        // The form body is built by hand, so username and password are escaped here, because
        // ExecuteWebApiAsync sends form data exactly as given. A null credential is sent as an
        // empty value rather than causing a failure.
        var data = $"grant_type=password&username={Uri.EscapeDataString(username ?? string.Empty)}&password={Uri.EscapeDataString(password ?? string.Empty)}&scope=SepCentralPcPos openid";
        // The client itself authenticates with the Basic scheme, while the user's credentials
        // travel in the body.
        var res = await ExecuteWebApiAsync<AccessTokenModel>(GetTokenUrl, data, authType: "Basic", authData: "<base64-client-credentials>", contentType: "application/x-www-form-urlencoded");

        // A missing reply and a reply without access_token both give null, which Send treats as
        // failure. The error field is never read.
        if ((res?.access_token).IsNotEmpty())
        {
            return res.access_token;
        }
        else
        {
            return null;
        }
    }

    private async Task<string> GetIdentifierAsync(string token)
    {
        // The body is string.Empty serialized as JSON, so the request carries an empty JSON string
        // (""). Only a reply with IsSuccess true yields an identifier; a null reply or null Data
        // gives null.
        var res = await ExecuteWebApiAsync<ResultModel<IdentifierDataModel>>(GetIdentifierUrl, string.Empty, authType: "bearer", authData: token);

        if (res?.IsSuccess == true)
        {
            return res.Data?.Identifier;
        }
        else
        {
            return null;
        }
    }

    private async Task<BaseCommandResponse<PosResultDto>> StartPaymentAsync(string token, string identifier, string terminalId, long price)
    {
        var result = new BaseCommandResponse<PosResultDto>();

        // Price and Amount both carry the same price as text, so 250000 becomes "250000" in each.
        var data = new
        {
            TerminalId = terminalId.ToString(),
            Price = price.ToString(),
            ReceiptOption = 0,
            ProductName = "test",
            ProductSerial = "14001005_080000",
            Identifier = identifier,
            Amount = price.ToString(),
            Parameters = new
            {
                Name = "",
                Provided_By = new object[]
                {
                    new
                    {
                        Description = "Provided By",
                        Value = "Caltania",
                        OrderNumber = 1,
                        TextAlign = 2
                    }
                }
            },
            TrResultColor = 0
        };

        // As with the identifier call, success depends only on IsSuccess in the reply body, while
        // HTTP errors surface as exceptions from ExecuteWebApiAsync.
        var res = await ExecuteWebApiAsync<ResultModel<PosResultDto>>(StartPaymentUrl, data, authType: "bearer", authData: token);

        if (res?.IsSuccess == true)
        {
            result.Data = res.Data;
            result.Message = _translate.GetValue("عملیات موفق");
        }
        else
        {
            // A null reply falls back to error code 0, which has no case and so gets the default
            // text. A code such as 51 instead appends its own translated text after the failure
            // prefix and " : ".
            result.Message = _translate.GetValue("عملیات ناموفق") + " : " + GetErrorDescription(res?.ErrorCode ?? 0);
            result.Error = true;
        }

        return result;
    }


    /// <summary>
    /// Maps provider error codes to translation keys and passes them through ITranslate. Several
    /// codes share a key: 13 and 79; 34, 43 and 63; 78, 80 and 84; and 69 with 75. Any code without
    /// a case, including 0 and 11, gets the default key.
    /// </summary>
    private string GetErrorDescription(int errorCode)
    {
        switch (errorCode)
        {
            case 1:
                return _translate.GetValue("کارت کشیده شد");
            case 2:
                return _translate.GetValue("مبلغ تراکنش نمی تواند از حداقل مبلغ کوچکتر باشد");
            case 3:
                return _translate.GetValue("عدم ارتباط با دستگاه");
            case 4:
                return _translate.GetValue("اطلاعات نامعتبر");
            case 5:
                return _translate.GetValue("صفر ریال بدهی");
            case 6:
                return _translate.GetValue("خطا در دریافت اطلاعات");
            case 7:
                return _translate.GetValue("عدم دسترسی به این عملیات");
            case 8:
                return _translate.GetValue("تراکنش یافت نشد");
            case 9:
                return _translate.GetValue("ترمینال نامعتبر");
            case 10:
                return _translate.GetValue("خطا در پاسخ");
            case 12:
                return _translate.GetValue("تراکنش نامعتبر");
            case 13:
            case 79:
                return _translate.GetValue("مبلغ نامعتبر");
            case 14:
                return _translate.GetValue("خطا در مقداردهی");
            case 20:
                return _translate.GetValue("پاسخ نامعتبر");
            case 26:
                return _translate.GetValue("خطا در تراکنش");
            case 27:
                return _translate.GetValue("این قبض قبلا پرداخت شده است");
            case 28:
                return _translate.GetValue("غیرقابل پرداخت");
            case 30:
                return _translate.GetValue("خطا در قالب اطلاعات");
            case 33:
                return _translate.GetValue("تاریخ انقضای کارت سپری شده است");
            case 34:
            case 63:
            case 43:
                return _translate.GetValue("خطای امنیتی");
            case 38:
                return _translate.GetValue("تعداد دفعات ورود رمز غلط بیش از حدمجاز است");
            case 69:
            case 75:
                return _translate.GetValue("تعداد دفعات ورود رمزغلط بیش از حدمجاز است");
            case 51:
                return _translate.GetValue("موجودی کافی نمی باشد");
            case 55:
                return _translate.GetValue("رمز کارت نا معتبر است");
            case 57:
                return _translate.GetValue("انجام تراکنش مربوطه توسط دارنده ی کارت مجاز نمی باشد");
            case 58:
                return _translate.GetValue("انجام تراکنش مربوطه توسط پایانه ی انجام دهنده مجاز نمی باشد");
            case 61:
                return _translate.GetValue("مبلغ تراکنش بیش از حد مجاز می باشد");
            case 68:
                return _translate.GetValue("عدم دریافت پاسخ در زمان مناسب");
            case 84:
            case 80:
            case 78:
                return _translate.GetValue("کارت غیرفعال میباشد");
            case 91:
                return _translate.GetValue("عدم پاسخ از سوی صادرکننده ی کارت");
            case 92:
                return _translate.GetValue("مبالغ متفاوت");
            case 96:
                return _translate.GetValue("خطای نامشخص");
            case 97:
                return _translate.GetValue("عدم ارتباط با مرکز");
            case 98:
                return _translate.GetValue("لغو عملیات توسط کاربر");
            case 99:
                return _translate.GetValue("عدم دریافت پاسخ در زمان مناسب در کارتخوان");
            case 100:
                return _translate.GetValue("وضعیت حساب نامعتبر است");
            default:
                return _translate.GetValue("خطا در سیستم پوز");

        }
    }


    #region Models
    /// <summary>
    /// The property names match the token reply's snake_case JSON fields exactly, including the
    /// underscore in access_token.
    /// </summary>
    private sealed class AccessTokenModel
    {
        public string access_token { get; set; }
        public string error { get; set; }
    }

    /// <summary>
    /// Envelope for the identifier and payment replies. Because reading is case-insensitive,
    /// camelCase fields such as isSuccess also bind.
    /// </summary>
    private sealed class ResultModel<T>
    {
        public bool IsSuccess { get; set; }
        public int ErrorCode { get; set; }
        public string ErrorDescription { get; set; }
        public T Data { get; set; }
    }

    private sealed class IdentifierDataModel
    {
        public string Identifier { get; set; }
    }

    /// <summary>
    /// Posts input to api and returns the reply body deserialized as T. It returns default when the
    /// body is empty, or throws ApplicationException for any other non-success reply. Each call
    /// creates and disposes its own client, so the Authorization header set below applies to this
    /// request only.
    /// </summary>
    public static async Task<T> ExecuteWebApiAsync<T>(
        string api,
        object input,
        string token = null,
        Dictionary<string, string> headers = null,
        string authType = null,
        string authData = null,
        string contentType = null
    )
    {
        var handler = new HttpClientHandler();
        using var client = new HttpClient(handler)
        {
            Timeout = TimeSpan.FromSeconds(60000)
        };
        try
        {
            // Without an explicit content type the input is JSON-serialized. Only form-urlencoded
            // input is turned into text directly, so callers must encode it beforehand.
            contentType ??= "application/json";
            string data = "";

            if (contentType == "application/x-www-form-urlencoded")
            {
                data = input.ToStringEmpty();
            }
            else
            {
                data = JsonSerializer.Serialize(input);
            }

            // The body is sent as UTF-8 bytes, and the Content-Type header declares charset utf-8
            // to match.
            var requestContent = new ByteArrayContent(Encoding.UTF8.GetBytes(data));

            var applicationName = System.Reflection.Assembly.GetEntryAssembly()?.GetName().Name;
            requestContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(contentType)
            {
                CharSet = Encoding.UTF8.HeaderName
            };
            // Custom headers go on the content headers, so they are sent with the body. X-Web-Api
            // is added on every call.
            requestContent.Headers.Add("X-Web-Api", "true");

            // When a token is given, it is sent twice, under X-User-Token and under token. The POS
            // calls here pass no token and use authType and authData instead.
            if (token.IsNotEmpty())
            {
                requestContent.Headers.Add("X-User-Token", token);
                requestContent.Headers.Add("token", token);
            }

            if (headers != null)
            {
                foreach (var header in headers)
                {
                    requestContent.Headers.Add(header.Key, header.Value);
                }
            }

            if (applicationName.IsNotEmpty())
            {
                requestContent.Headers.Add("app", applicationName);
            }

            // Authorization is set only when both the scheme and the value are non-empty, for
            // example "bearer" plus the token for the identifier and payment calls.
            if (authType.IsNotEmpty() && authData.IsNotEmpty())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(authType, authData);
            }

            var result = await client.PostAsync(api, requestContent);
            var resDataString = await result.Content.ReadAsStringAsync();

            // An empty body returns default(T) whatever the status code, and callers see that as a
            // null reply.
            if (resDataString.IsEmpty())
            {
                return default;
            }

            if (result.IsSuccessStatusCode)
            {
                // Property names match case-insensitively, so "isSuccess" in the reply binds to
                // IsSuccess.
                return JsonSerializer.Deserialize<T>(resDataString, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
            }
            else if (resDataString.Contains("\"Message\":") && resDataString.Contains("\"Description\":"))
            {
                // Bodies that contain both the Message and Description keys are read with default,
                // case-sensitive options, and their Message becomes the exception text. Any other
                // error body is thrown as raw text.
                var response = JsonSerializer.Deserialize<TeamTools.ErrorMessageModel>(resDataString);
                throw new ApplicationException(response.Message);
            }
            else
            {
                throw new ApplicationException(resDataString);
            }
        }
        finally
        {
            client?.Dispose();
        }
    }
    #endregion
}
