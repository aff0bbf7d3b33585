/*
 * Declares calls grouped by region: web user lookup and registration, surveys, polls and tickets,
 * lock serial state, logs and details, help and notice lists, tax code lists, wallet settlement,
 * and monitoring reads of tickets, requests, errors and invoice counts. Later regions add AI FAQ
 * answers and likes, emails, version history, translation dictionaries and authorization checks.
 * Every member returns a Task. Calls in the first region mostly return models, strings or bools
 * directly, while the monitoring reads and the later regions wrap their results in
 * BaseCommandResponse.
 */
using RENNOTIA.Valtelix.Application.DTOs.AI.Valtelix;
using RENNOTIA.Valtelix.Application.DTOs.Common;
using RENNOTIA.Valtelix.Application.DTOs.Common.Lock;
using RENNOTIA.Valtelix.Application.DTOs.Extended;
using RENNOTIA.Valtelix.Application.DTOs.Talroza.Service;
using RENNOTIA.Valtelix.Application.DTOs.Translate;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Contracts.IServices;

public interface ITalrozaService
{
    #region velneza

    Task<List<WebUserServiceModel>> GetWebUserListAsync(string filter);
    Task<string> SaveSurveyAsync(string parameters);
    Task<string> SaveSurveyNewAsync(string description, long answerCode);
    Task<List<TicketServiceModel>> GetUserTicketAsync(long webUserId, string lockSerial);
    /// <summary>
    /// Neither existence check takes arguments, so the caller does not choose which web user is
    /// tested.
    /// </summary>
    Task<bool> CheckWebUserExistAsync();  
    Task<bool> ExistWebUserAsync();
    Task<string> AddWebUserAsync(WebUserServiceParamModel model);
    Task<List<AndroidForm>> GetAndroidFormListAsync();
    Task<bool> SetLockSerialStateAsync(string lockSerial, string text);
    Task<bool> InsertCloudLogAsync(string pageAddress, TGn_LoginInfo loginInfo);
    /// <summary>
    /// Takes the lock serial together with a MAC address and CPU id, and returns an array of
    /// strings rather than a single value.
    /// </summary>
    Task<string[]> CheckTmpLockAsync(string lockSerial, string macAddress, string cpuId);
    Task<bool> SetLockSerialLogAsync(string lockSerial, DatabaseInfoServiceParamModel info);
    Task<List<HelpSystemServiceModel>> GetHelpSystemListAsync(int helpType, int platformType);
    /// <summary>
    /// Both tax lists take filter, sort and page number, but they return plain lists with no
    /// ResultSet wrapper and so no total count.
    /// </summary>
    Task<List<ProductTaxRateModel>> GetProductTaxListAsync(string filter, string sort, int pageNo);
    Task<List<CodeNameRcModel>> GetUnitTaxListAsync(string filter, string sort, int pageNo);
    Task<ServiceResultModel> RegisterLockSerialOnlineAsync(string lockSerial, TarafHesabViewModel account);
    Task<TarafHesabViewModel> GetLockAccountAsync(string lockSerial);
    /// <summary>
    /// Sends the lock serial along with database size and count, user count, MAC, host, app version
    /// and company in one call, and returns a string.
    /// </summary>
    Task<string> Check4Connection(string ls, int dbSize, int dbCount, int userCount, string mac, string host, string appVer, string Company);
    Task<ServiceResultModel> AddWebUserInfoAsync(WebUsersModel user);
    Task<ServiceResultModel> SaveWebUserInfoAsync(WebUsersModel user);
    Task<List<NoticeOrderItem>> GetNoticeListAsync();
    /// <summary>
    /// This overload narrows the request with a channel code; the one above takes no arguments.
    /// </summary>
    Task<List<NoticeOrderItem>> GetNoticeListAsync(int channelCode);
    Task<ShModel> GetLockSerialInfoAsync(string lockSerial);
    Task<PollData> GetPollDataAsync(string lockSerial);
    Task<bool> InsertPollAnswerAsync(string lockSerial, PollAnswerData model);
    Task<bool> DeactiveLockSerialAsync();
    /// <summary>
    /// Wallet and portal calls take a user session id rather than a lock serial.
    /// </summary>
    Task WalletSettleTransferAsync(IEnumerable<string> trackingCodes, string userSessionId);
    Task<int> GetWalletBalanceAsync(string userSessionId);
    
    Task DisconnectPortalAsync(string userSessionId);
    Task<IEnumerable<LockDetailDto>> GetLockDetailsAsync(string lockSerial);
    Task<IEnumerable<LockMenuIdDto>> GetMenuIdByTechnicalCodeAsync(IEnumerable<int> technicalCodes);
    Task<IEnumerable<string>> GetLockSerialsByMobileNoAsync(string mobileNo);
    Task<IEnumerable<UserLockSerials>> GetLockSerialsByWebUserCodeAsync(string userCode);
    Task<LockHeaderLiteDto> GetLockHeaderAsync(string lockSerial);
    
    /// <summary>
    /// These monitoring reads each take a start date and wrap their lists in BaseCommandResponse.
    /// </summary>
    Task<BaseCommandResponse<IEnumerable<ValtelixTicketDto>>> GetValtelixTicketAsync(DateTime fromDate);
    Task<BaseCommandResponse<IEnumerable<WebRequestDto>>> GetWebRequestAsync(DateTime fromDate);
    Task<BaseCommandResponse<IEnumerable<CloudErrorDto>>> GetCloudErrorAsync(int errorType, DateTime fromDate);
    Task<BaseCommandResponse<IEnumerable<CloudWebErrorDto>>> GetCloudWebErrorAsync(DateTime fromDate);
    /// <summary>
    /// This read takes its start as a local date string instead of a DateTime.
    /// </summary>
    Task<BaseCommandResponse<IEnumerable<CloudInvoiceCountDto>>> GetCloudInvoiceCountAsync(string fromDateLocal);
    Task<BaseCommandResponse<IEnumerable<CloudRequestDto>>> GetCloudRequestAsync(DateTime fromDate);
    /// <summary>
    /// Details are requested by database name, not by date.
    /// </summary>
    Task<BaseCommandResponse<IEnumerable<CloudRequestDetailDto>>> GetCloudRequestDetailAsync(string databaseName);
    Task<string> GetTalrozaAutoSessionIdByKeyAsync(string key);
    Task<bool> UpdateLicenseInfoAsync(string companyName, string lockSerial);

    #endregion

    #region اتوماسیون غیاث

    Task<BaseCommandResponse<AIValtelixFaqDto[]>> AIGheyasFAQAsync(string subject, string message);
    /// <summary>
    /// isLike is nullable, so besides true and false a caller can pass null.
    /// </summary>
    Task<BaseCommandResponse<bool>> AIGheyasSaveLikeAsync(Guid recordId, bool? isLike);
    /// <summary>
    /// The pattern goes with an array of parameters; the sender address is optional and defaults to
    /// null.
    /// </summary>
    Task<BaseCommandResponse<bool>> SendEmailAsync(string email, string subject, string pattern, string[] parameter, string? fromEmailAdd = null);

    #endregion

    #region ورژن غیاث

    Task<BaseCommandResponse<IEnumerable<VersionChangeDto>>> GetAllVersionChangeAsync();
    Task<BaseCommandResponse<bool>> CreateVersionChangeAsync(VersionParamDto model);
    /// <summary>
    /// No using imports the enums namespace, so the module is written as Enums.GheyasModule, which
    /// resolves through the enclosing Application namespace.
    /// </summary>
    Task<BaseCommandResponse<string>> GetLastVersionNameAsync(Enums.GheyasModule module);

    #endregion

    #region ترجمه

    Task<BaseCommandResponse<IEnumerable<DictionaryDto>>> GetAllDictionaryAsync(string lang);
    Task<BaseCommandResponse<bool>> CreateDictionaryAsync(string lang, IEnumerable<DictionaryItemParamModel> translates);

    #endregion

    #region کلود

    /// <summary>
    /// Checks an authorization code against a client id and redirect URI, and returns the result as
    /// a name-to-value dictionary.
    /// </summary>
    Task<BaseCommandResponse<Dictionary<string, object>>> CheckAuthorizationCodeAsync(string authorizationCode, string clientId, string redirectUri);
    Task<BaseCommandResponse<bool>> CheckUserInWebUserAsync(string uname, string passsword);
    Task<WebUsersModel> GetWebUserInfoAsync(string mobileNo);

    #endregion
}
