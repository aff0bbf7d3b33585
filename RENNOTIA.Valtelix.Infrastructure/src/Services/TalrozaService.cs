/*
 * Wraps each vendor web service in one async method. The method names the service and builds its
 * request body, usually as an anonymous object whose property names become the JSON keys. Every
 * method ends in PostAsync, which builds the address with GetAddress and adds the configured token
 * header. Methods that return a BaseCommandResponse go through PostResponseAsync, which turns a
 * thrown failure into an error response. Several bodies read the lock serial, user name, mobile
 * number or web user id from the token helper's LoginInfo at the moment of the call, so they
 * reflect whoever is signed in then. No state is kept between calls.
 */
using Microsoft.Extensions.Options;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.AI.Valtelix;
using RENNOTIA.Valtelix.Application.DTOs.Common;
using RENNOTIA.Valtelix.Application.DTOs.Common.Lock;
using RENNOTIA.Valtelix.Application.DTOs.Extended;
using RENNOTIA.Valtelix.Application.DTOs.Talroza.Service;
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Infrastructure.Services;

/// <summary>
/// Client of the vendor's web services (licences and lock serials, web users, tickets, polls,
/// wallet, cloud logs and diagnostics, versions, dictionaries, sign-in). Every call is a POST of
/// JSON to Configuration:ApiAddress + "/" + the service's name, with Configuration:TalrozaToken as
/// its Authorization header; the user's own token is not sent.
/// Calls that answer with a plain model pass a failure (server unreachable or an error status) on
/// to the caller as an exception, so a licence that can't be checked is never taken as valid.
/// Calls that answer with a BaseCommandResponse return the failure as an error response.
/// </summary>
internal sealed class TalrozaService : ITalrozaService
{
    /// <summary>
    /// Supplies LoginInfo to the calls that fill lockSerial, userName, mobileNo or webUserId
    /// themselves. LoginInfo is read on every call and is never cached in this class.
    /// </summary>
    private readonly ITokenHelper _tokenHelper;
    /// <summary>
    /// Read through .Value on every request, so ApiAddress and TalrozaToken are looked up per call
    /// and not copied when the service is constructed.
    /// </summary>
    private readonly IOptions<ConfigModel> _config;

    /// <summary>
    /// Both dependencies are stored as given and nothing is called here, so a missing setting only
    /// shows on the first request.
    /// </summary>
    public TalrozaService(ITokenHelper tokenHelper, IOptions<ConfigModel> config)
    {
        _tokenHelper = tokenHelper;
        _config = config;
    }

    #region velneza

    /// <summary>
    /// filter is the only body field and is passed through unchanged; its format is whatever
    /// GetWebUserList accepts.
    /// </summary>
    public async Task<List<WebUserServiceModel>> GetWebUserListAsync(string filter)
    {
        return await PostAsync<List<WebUserServiceModel>>("GetWebUserList", new { filter });
    }

    /// <summary>
    /// parameters is the survey already written as JSON; it is sent as it is.
    /// </summary>
    public async Task<string> SaveSurveyAsync(string parameters)
    {
        // Unlike SaveSurveyNewAsync, no lock serial or user name is added here; the JSON text the
        // caller passes is all the service receives.
        return await PostAsync<string>("SaveSurvey", parameters);
    }

    public async Task<string> SaveSurveyNewAsync(string description, long answerCode)
    {
        // With no signed-in user, LoginInfo is null and the ?. operators send lockSerial and
        // userName as null instead of throwing. description and answerCode are always sent as
        // given.
        return await PostAsync<string>("SaveSurveyNew", new
        {
            lockSerial = _tokenHelper.LoginInfo?.LockSerial,
            userName = _tokenHelper.LoginInfo?.UserName,
            description,
            answerCode
        });
    }

    public async Task<List<TicketServiceModel>> GetUserTicketAsync(long webUserId, string lockSerial)
    {
        // Both identifiers come from the caller, not from LoginInfo, so this can ask for the
        // tickets of any web user and serial the caller names.
        return await PostAsync<List<TicketServiceModel>>("GetUserTicket", new { webUserId, lockSerial });
    }

    /// <summary>
    /// Whether the signed-in user's mobile number has a web user under the current lock serial.
    /// </summary>
    public async Task<bool> CheckWebUserExistAsync()
    {
        // A null LoginInfo sends both keys as null, and the answer then depends on how the service
        // treats them.
        return await PostAsync<bool>("CheckWebUserExist", new
        {
            lockSerial = _tokenHelper.LoginInfo?.LockSerial,
            mobileNo = _tokenHelper.LoginInfo?.MobileNo
        });
    }

    /// <summary>
    /// Whether the web user the signed-in user is tied to still exists.
    /// </summary>
    public async Task<bool> ExistWebUserAsync()
    {
        // webUserId and lockSerial are read from LoginInfo at call time, so the answer concerns
        // whoever is signed in when the call runs.
        return await PostAsync<bool>("ExistWebUser", new
        {
            webUserId = _tokenHelper.LoginInfo?.WebUserId,
            lockSerial = _tokenHelper.LoginInfo?.LockSerial
        });
    }

    public async Task<string> AddWebUserAsync(WebUserServiceParamModel model)
    {
        // model must not be null, because its members are read while the body is built, before any
        // request; a null model ends in a NullReferenceException. The lock serial comes from
        // LoginInfo, not from model.
        return await PostAsync<string>("AddWebUser", new
        {
            lockSerial = _tokenHelper.LoginInfo?.LockSerial,
            model.Name,
            model.Phone,
            model.Address,
            model.MobileNo,
            model.Email
        });
    }

    public async Task<List<AndroidForm>> GetAndroidFormListAsync()
    {
        // The empty anonymous object is still serialized, so the service receives an empty JSON
        // object rather than no body.
        return await PostAsync<List<AndroidForm>>("GetAndroidFormList", new { });
    }

    public async Task<bool> SetLockSerialStateAsync(string lockSerial, string text)
    {
        // The bool is the service's answer read as JSON. An error status throws instead of
        // returning false.
        return await PostAsync<bool>("SetLockSerialState", new { lockSerial, text });
    }

    public async Task<bool> InsertCloudLogAsync(string pageAddress, TGn_LoginInfo loginInfo)
    {
        // pageAddress is always sent. Each loginInfo member uses ?., so a null loginInfo sends
        // LockSerial, UserCode, UserName, Database and SessionId as null, under those member
        // names.
        return await PostAsync<bool>("InsertCloudLog", new
        {
            pageAddress,
            loginInfo?.LockSerial,
            loginInfo?.UserCode,
            loginInfo?.UserName,
            loginInfo?.Database,
            loginInfo?.SessionId
        });
    }

    public async Task<string[]> CheckTmpLockAsync(string lockSerial, string macAddress, string cpuId)
    {
        // Returns the array exactly as the service answers; the meaning of each entry is decided
        // by the service.
        return await PostAsync<string[]>("CheckTmpLock", new { lockSerial, macAddress, cpuId });
    }

    public async Task<bool> SetLockSerialLogAsync(string lockSerial, DatabaseInfoServiceParamModel info)
    {
        // info must not be null, since its seven members are read while the body is built.
        // lockSerial is sent beside them as its own key.
        return await PostAsync<bool>("SetLockSerialLog", new
        {
            lockSerial,
            info.DatabaseCount,
            info.DatabaseSize,
            info.UserCount,
            info.Name,
            info.HostName,
            info.CpuSerial,
            info.Ip
        });
    }

    public async Task<List<HelpSystemServiceModel>> GetHelpSystemListAsync(int helpType, int platformType)
    {
        // Both codes are sent as plain integers; no mapping to enums is done here.
        return await PostAsync<List<HelpSystemServiceModel>>("GetHelpSystemList", new { helpType, platformType });
    }

    public async Task<List<ProductTaxRateModel>> GetProductTaxListAsync(string filter, string sort, int pageNo)
    {
        // filter, sort and pageNo reach the service unchanged, so paging and sorting happen on the
        // service side.
        return await PostAsync<List<ProductTaxRateModel>>("GetProductTaxList", new { filter, sort, pageNo });
    }

    public async Task<List<CodeNameRcModel>> GetUnitTaxListAsync(string filter, string sort, int pageNo)
    {
        // Same body shape as GetProductTaxListAsync, read back as code and name rows.
        return await PostAsync<List<CodeNameRcModel>>("GetUnitTaxList", new { filter, sort, pageNo });
    }

    public async Task<ServiceResultModel> RegisterLockSerialOnlineAsync(string lockSerial, TarafHesabViewModel account)
    {
        // account is nested as a whole object under the key account, next to lockSerial.
        return await PostAsync<ServiceResultModel>("RegisterLockSerialOnline", new { lockSerial, account });
    }

    public async Task<TarafHesabViewModel> GetLockAccountAsync(string lockSerial)
    {
        return await PostAsync<TarafHesabViewModel>("GetLockAccount", new { lockSerial });
    }

    public async Task<string> Check4Connection(string ls, int dbSize, int dbCount, int userCount, string mac, string host, string appVer, string Company)
    {
        // Each argument becomes a key named exactly as its parameter, including ls and Company as
        // written, so renaming a parameter changes what the service receives.
        return await PostAsync<string>("Check4Connection", new
        {
            ls,
            dbSize,
            dbCount,
            userCount,
            mac,
            host,
            appVer,
            Company
        });
    }

    public async Task<ServiceResultModel> AddWebUserInfoAsync(WebUsersModel user)
    {
        // user is serialized whole as the body, so every public member of WebUsersModel is sent.
        return await PostAsync<ServiceResultModel>("AddWebUserInfo", user);
    }

    public async Task<ServiceResultModel> SaveWebUserInfoAsync(WebUsersModel user)
    {
        // Same body as AddWebUserInfoAsync, posted to SaveWebUserInfo instead.
        return await PostAsync<ServiceResultModel>("SaveWebUserInfo", user);
    }

    public async Task<List<NoticeOrderItem>> GetNoticeListAsync()
    {
        // Sends only the lock serial. The overload below posts to the same GetNoticeList service
        // and adds channelCode.
        return await PostAsync<List<NoticeOrderItem>>("GetNoticeList", new
        {
            lockSerial = _tokenHelper.LoginInfo?.LockSerial
        });
    }

    public async Task<List<NoticeOrderItem>> GetNoticeListAsync(int channelCode)
    {
        // Same service as the overload above, with channelCode added as a second key.
        return await PostAsync<List<NoticeOrderItem>>("GetNoticeList", new
        {
            lockSerial = _tokenHelper.LoginInfo?.LockSerial,
            channelCode
        });
    }

    public async Task<ShModel> GetLockSerialInfoAsync(string lockSerial)
    {
        return await PostAsync<ShModel>("GetLockSerialInfo", new { lockSerial });
    }

    public async Task<PollData> GetPollDataAsync(string lockSerial)
    {
        return await PostAsync<PollData>("GetPollData", new { lockSerial });
    }

    public async Task<bool> InsertPollAnswerAsync(string lockSerial, PollAnswerData model)
    {
        return await PostAsync<bool>("InsertPollAnswer", new
        {
            lockSerial,
            model.PollAnswer,
            model.PollDetails
        });
    }

    /// <summary>
    /// Deactivates the lock serial the signed-in user works with.
    /// </summary>
    public async Task<bool> DeactiveLockSerialAsync()
    {
        // Both values come from LoginInfo; with no signed-in user they are sent as null.
        return await PostAsync<bool>("DeactiveLockSerial", new
        {
            lockSerial = _tokenHelper.LoginInfo?.LockSerial,
            userName = _tokenHelper.LoginInfo?.UserName
        });
    }

    public async Task WalletSettleTransferAsync(IEnumerable<string> trackingCodes, string userSessionId)
    {
        // The answer is read as a string and thrown away; only a failure matters, and it throws
        // out of this method.
        await PostAsync<string>("WalletSettleTransfer", new { trackingCodes, userSessionId });
    }

    public async Task<int> GetWalletBalanceAsync(string userSessionId)
    {
        // userSessionId alone identifies the wallet; no LoginInfo field is added.
        return await PostAsync<int>("GetWalletBalance", new { userSessionId });
    }

    public async Task DisconnectPortalAsync(string userSessionId)
    {
        // As in WalletSettleTransferAsync, the string answer is dropped and only an exception
        // reaches the caller.
        await PostAsync<string>("DisconnectPortal", new { userSessionId });
    }

    public async Task<IEnumerable<LockDetailDto>> GetLockDetailsAsync(string lockSerial)
    {
        // Read as a List and returned as IEnumerable. A null answer stays null here, unlike the
        // two lock-serial lookups below.
        return await PostAsync<List<LockDetailDto>>("GetLockDetails", new { lockSerial });
    }

    public async Task<IEnumerable<LockMenuIdDto>> GetMenuIdByTechnicalCodeAsync(IEnumerable<int> technicalCodes)
    {
        return await PostAsync<List<LockMenuIdDto>>("GetMenuIdByTechnicalCode", new { technicalCodes });
    }

    public async Task<IEnumerable<string>> GetLockSerialsByMobileNoAsync(string mobileNo)
    {
        // ?? [] turns a null answer into an empty list, so callers can enumerate without a null
        // check. A failed request still throws.
        return await PostAsync<List<string>>("GetLockSerialsByMobileNo", new { mobileNo }) ?? [];
    }

    public async Task<IEnumerable<UserLockSerials>> GetLockSerialsByWebUserCodeAsync(string userCode)
    {
        // Same null-to-empty rule as GetLockSerialsByMobileNoAsync, keyed by the web user code.
        return await PostAsync<List<UserLockSerials>>("GetLockSerialsByWebUserCode", new { userCode }) ?? [];
    }

    /// <summary>
    /// Null when the server knows no licence for the serial.
    /// </summary>
    public async Task<LockHeaderLiteDto> GetLockHeaderAsync(string lockSerial)
    {
        return await PostAsync<LockHeaderLiteDto>("GetLockHeader", new { lockSerial });
    }

    public async Task<BaseCommandResponse<IEnumerable<ValtelixTicketDto>>> GetValtelixTicketAsync(DateTime fromDate)
    {
        // Through PostResponseAsync, a failure comes back as an error response instead of an
        // exception.
        return await PostResponseAsync<IEnumerable<ValtelixTicketDto>>("GetValtelixTicket", new { fromDate });
    }

    public async Task<BaseCommandResponse<IEnumerable<WebRequestDto>>> GetWebRequestAsync(DateTime fromDate)
    {
        return await PostResponseAsync<IEnumerable<WebRequestDto>>("GetWebRequest", new { fromDate });
    }

    public async Task<BaseCommandResponse<IEnumerable<CloudErrorDto>>> GetCloudErrorAsync(int errorType, DateTime fromDate)
    {
        return await PostResponseAsync<IEnumerable<CloudErrorDto>>("GetCloudError", new { errorType, fromDate });
    }

    public async Task<BaseCommandResponse<IEnumerable<CloudWebErrorDto>>> GetCloudWebErrorAsync(DateTime fromDate)
    {
        return await PostResponseAsync<IEnumerable<CloudWebErrorDto>>("GetCloudWebError", new { fromDate });
    }

    public async Task<BaseCommandResponse<IEnumerable<CloudInvoiceCountDto>>> GetCloudInvoiceCountAsync(string fromDateLocal)
    {
        // Takes the date as a local-date string, not a DateTime, and sends it unchanged under
        // fromDateLocal.
        return await PostResponseAsync<IEnumerable<CloudInvoiceCountDto>>("GetCloudInvoiceCount", new { fromDateLocal });
    }

    public async Task<BaseCommandResponse<IEnumerable<CloudRequestDto>>> GetCloudRequestAsync(DateTime fromDate)
    {
        return await PostResponseAsync<IEnumerable<CloudRequestDto>>("GetCloudRequest", new { fromDate });
    }

    public async Task<BaseCommandResponse<IEnumerable<CloudRequestDetailDto>>> GetCloudRequestDetailAsync(string databaseName)
    {
        return await PostResponseAsync<IEnumerable<CloudRequestDetailDto>>("GetCloudRequestDetail", new { databaseName });
    }

    public async Task<string> GetTalrozaAutoSessionIdByKeyAsync(string key)
    {
        // The service name differs from the method name: the request goes to
        // GetAutoSessionIdByKey.
        return await PostAsync<string>("GetAutoSessionIdByKey", new { key });
    }

    /// <summary>
    /// Writes the company name of the licence of lockSerial.
    /// </summary>
    public async Task<bool> UpdateLicenseInfoAsync(string companyName, string lockSerial)
    {
        return await PostAsync<bool>("UpdateLicenseInfo", new { companyName, lockSerial });
    }

    #endregion

    #region اتوماسیون غیاث

    public async Task<BaseCommandResponse<AIValtelixFaqDto[]>> AIGheyasFAQAsync(string subject, string message)
    {
        // Posts to the service AIFAQ. The lock serial is taken from LoginInfo, while subject and
        // message come from the caller.
        return await PostResponseAsync<AIValtelixFaqDto[]>("AIFAQ", new
        {
            lockSerial = _tokenHelper.LoginInfo?.LockSerial,
            subject,
            message
        });
    }

    public async Task<BaseCommandResponse<bool>> AIGheyasSaveLikeAsync(Guid recordId, bool? isLike)
    {
        // isLike is nullable, and a null is sent as a null value under isLike.
        return await PostResponseAsync<bool>("AISaveLike", new { recordId, isLike });
    }

    public async Task<BaseCommandResponse<bool>> SendEmailAsync(string email, string subject, string pattern, string[] parameter, string? fromEmailAdd = null)
    {
        // fromEmailAdd defaults to null, and is then sent as a null key rather than left out.
        return await PostResponseAsync<bool>("SendEmail", new
        {
            email,
            subject,
            pattern,
            parameter,
            fromEmailAdd
        });
    }

    #endregion

    #region ورژن غیاث

    public async Task<BaseCommandResponse<IEnumerable<VersionChangeDto>>> GetAllVersionChangeAsync()
    {
        // An empty object is sent as the body, because the service takes no arguments.
        return await PostResponseAsync<IEnumerable<VersionChangeDto>>("GetAllVersionChange", new { });
    }

    public async Task<BaseCommandResponse<bool>> CreateVersionChangeAsync(VersionParamDto model)
    {
        return await PostResponseAsync<bool>("CreateVersionChange", model);
    }

    /// <summary>
    /// The name of the module's last version.
    /// </summary>
    public async Task<BaseCommandResponse<string>> GetLastVersionNameAsync(GheyasModule module)
    {
        // The GheyasModule value is sent under the key module.
        return await PostResponseAsync<string>("GetLastVersionName", new { module });
    }

    #endregion

    #region ترجمه

    public async Task<BaseCommandResponse<IEnumerable<DictionaryDto>>> GetAllDictionaryAsync(string lang)
    {
        return await PostResponseAsync<IEnumerable<DictionaryDto>>("GetAllDictionary", new { lang });
    }

    public async Task<BaseCommandResponse<bool>> CreateDictionaryAsync(string lang, IEnumerable<DictionaryItemParamModel> translates)
    {
        // translates is sent as an array under translates, next to lang.
        return await PostResponseAsync<bool>("CreateDictionary", new { lang, translates });
    }

    #endregion

    #region کلود

    public async Task<BaseCommandResponse<Dictionary<string, object>>> CheckAuthorizationCodeAsync(string authorizationCode, string clientId, string redirectUri)
    {
        // The answer's values are typed as object, so their runtime types are whatever the
        // deserializer produces for untyped JSON.
        return await PostResponseAsync<Dictionary<string, object>>("CheckAuthorizationCode", new
        {
            authorizationCode,
            clientId,
            redirectUri
        });
    }

    public async Task<BaseCommandResponse<bool>> CheckUserInWebUserAsync(string uname, string passsword)
    {
        // The keys are the parameter names as written, so the service has to expect these same
        // spellings.
        return await PostResponseAsync<bool>("CheckUserInWebUser", new { uname, passsword });
    }

    public async Task<WebUsersModel> GetWebUserInfoAsync(string mobileNo)
    {
        // Unlike the other calls in this region, this returns a plain model and so throws on
        // failure.
        return await PostAsync<WebUsersModel>("GetWebUserInfo", new { mobileNo });
    }

    #endregion

    #region Private helper methods

    /// <summary>
    /// With ApiAddress A, GetWebUserList is posted to A/GetWebUserList. Nothing is trimmed, so an
    /// address that ends in "/" yields a double slash.
    /// </summary>
    private string GetAddress(string serviceName) => $"{_config.Value.ApiAddress}" + "/" + serviceName;

    /// <summary>
    /// Sends data (a string as it is, anything else as JSON) and reads the answer as T. An
    /// unreachable server or an error status throws.
    /// </summary>
    private async Task<T> PostAsync<T>(string serviceName, object data)
    {
        // A new dictionary is made on every call, so headers never carry over between requests.
        var headers = new Dictionary<string, string>();
        // When the token is empty, no Authorization header is added at all.
        if (_config.Value.TalrozaToken.IsNotEmpty())
        {
            headers.Add("Authorization", _config.Value.TalrozaToken);
        }
        // T is handed on to ExecuteWebApiAsync, which reads the answer as that type.
        return await TeamTools.ExecuteWebApiAsync<T>(GetAddress(serviceName), data, anonymousToken: true, headers: headers);
    }

    /// <summary>
    /// Like PostAsync, for services that answer with a BaseCommandResponse. A failure becomes an
    /// error response that carries its message; an empty answer is an error as well.
    /// </summary>
    private async Task<BaseCommandResponse<T>> PostResponseAsync<T>(string serviceName, object data)
    {
        // The try covers the whole call, from serialization to reading the answer.
        try
        {
            // A null answer is replaced by a Failure with a fixed message, so callers never
            // receive a null response.
            return await PostAsync<BaseCommandResponse<T>>(serviceName, data)
                ?? BaseCommandResponse<T>.Failure("پاسخی از سرویس دریافت نشد");
        }
        catch (Exception e)
        {
            // Any exception, including a deserialization error, becomes a Failure that carries
            // only e.Message; the stack trace is not kept.
            return BaseCommandResponse<T>.Failure(e.Message);
        }
    }

    #endregion
}
