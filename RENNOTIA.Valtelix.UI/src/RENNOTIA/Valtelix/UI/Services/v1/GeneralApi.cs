/*
 * Signs users in and provides small helpers for reports, file trees and outside web-user and
 * ticket data. In cloud mode, LoginProccessAsync probes one database per lock serial, named "G"
 * plus the serial, and gathers login info from each database that exists. It then either continues
 * with a single unexpired match or returns a list of accounts to choose from. Otherwise it logs in
 * against the database picked by the server index. After sign-in it sets cookies and hands off to
 * LoginResultAsync. The report helpers build pipe-separated parameter strings and use reflection
 * over attributes to map model property names in filter and sort strings to column names.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Net.WebSockets;
using System.Reflection;
using System.Security.Claims;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using ClosedXML.Excel;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Zip.Compression;
using Mapster;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Razor.TagHelpers;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Data.SqlClient;
using Microsoft.FeatureManagement;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using NReco.PdfGenerator;
using NUglify;
using Quartz;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.DTOs.Common;
using RENNOTIA.Valtelix.Application.DTOs.Common.Lock;
using RENNOTIA.Valtelix.Application.DTOs.Common.Security;
using RENNOTIA.Valtelix.Application.DTOs.Common.SentLetterServiceDto;
using RENNOTIA.Valtelix.Application.DTOs.General.Letter;
using RENNOTIA.Valtelix.Application.DTOs.General.Notification;
using RENNOTIA.Valtelix.Application.DTOs.General.Tree;
using RENNOTIA.Valtelix.Application.DTOs.General.User;
using RENNOTIA.Valtelix.Application.DTOs.Hrm.SalaryMails;
using RENNOTIA.Valtelix.Application.DTOs.MyAccount.UserCash;
using RENNOTIA.Valtelix.Application.DTOs.MyAccount.UserCashTransaction;
using RENNOTIA.Valtelix.Application.DTOs.MyAccount.UserComment;
using RENNOTIA.Valtelix.Application.DTOs.MyAccount.UserDocument;
using RENNOTIA.Valtelix.Application.DTOs.MyAccount.UserExchange;
using RENNOTIA.Valtelix.Application.DTOs.MyAccount.UserMeeting;
using RENNOTIA.Valtelix.Application.DTOs.MyAccount.UserNote;
using RENNOTIA.Valtelix.Application.DTOs.MyAccount.UserNotice;
using RENNOTIA.Valtelix.Application.DTOs.MyAccount.UserPayLoan;
using RENNOTIA.Valtelix.Application.DTOs.MyAccount.UserReport;
using RENNOTIA.Valtelix.Application.DTOs.MyAccount.UserReportLoan;
using RENNOTIA.Valtelix.Application.DTOs.MyAccount.UserSaveReport;
using RENNOTIA.Valtelix.Application.DTOs.MyAccount.UserSG;
using RENNOTIA.Valtelix.Application.DTOs.MyAccount.UserTask;
using RENNOTIA.Valtelix.Application.DTOs.Mqo.Estimate;
using RENNOTIA.Valtelix.Application.DTOs.Optimize;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Features.Base.AdvanceSearch.Queries;
using RENNOTIA.Valtelix.Application.Features.Base.ApiKey.Commands;
using RENNOTIA.Valtelix.Application.Features.Base.ApiKey.Queries;
using RENNOTIA.Valtelix.Application.Features.Base.CloudSetting.Queries;
using RENNOTIA.Valtelix.Application.Features.Base.Folder.Commands;
using RENNOTIA.Valtelix.Application.Features.Base.InboxFile.Queries;
using RENNOTIA.Valtelix.Application.Features.Base.Option.Queries;
using RENNOTIA.Valtelix.Application.Features.Base.Population;
using RENNOTIA.Valtelix.Application.Features.Base.Report.Approval.Commands;
using RENNOTIA.Valtelix.Application.Features.Base.Report.Approval.Queries;
using RENNOTIA.Valtelix.Application.Features.Base.Report.Queries;
using RENNOTIA.Valtelix.Application.Features.Base.SavedReport.Queries;
using RENNOTIA.Valtelix.Application.Features.Base.SendMessage.Queries;
using RENNOTIA.Valtelix.Application.Features.Base.SyncTable.Queries;
using RENNOTIA.Valtelix.Application.Features.Base.SystemManagement.Commands;
using RENNOTIA.Valtelix.Application.Features.Base.SystemManagement.Queries;
using RENNOTIA.Valtelix.Application.Features.Base.TableInfo.Queries;
using RENNOTIA.Valtelix.Application.Features.Base.Ticket.Commands;
using RENNOTIA.Valtelix.Application.Features.Base.Ticket.Queries;
using RENNOTIA.Valtelix.Application.Features.Common.Lock.Commands;
using RENNOTIA.Valtelix.Application.Features.Common.Login.Queries;
using RENNOTIA.Valtelix.Application.Features.Common.LoginInfo.Queries;
using RENNOTIA.Valtelix.Application.Features.Common.Lottery.Commands;
using RENNOTIA.Valtelix.Application.Features.Common.Lottery.Queries;
using RENNOTIA.Valtelix.Application.Features.Common.Notification.Queries;
using RENNOTIA.Valtelix.Application.Features.Common.Setting.Commands;
using RENNOTIA.Valtelix.Application.Features.Common.Setting.Queries;
using RENNOTIA.Valtelix.Application.Features.Finance.Cash.Commands;
using RENNOTIA.Valtelix.Application.Features.Finance.CashTransaction.Queries;
using RENNOTIA.Valtelix.Application.Features.Finance.CenterPart.Queries;
using RENNOTIA.Valtelix.Application.Features.Finance.Loan.Commands;
using RENNOTIA.Valtelix.Application.Features.Finance.Loan.Queries;
using RENNOTIA.Valtelix.Application.Features.General.BossInbox.Queries;
using RENNOTIA.Valtelix.Application.Features.General.Comment.Commands;
using RENNOTIA.Valtelix.Application.Features.General.Comment.Queries;
using RENNOTIA.Valtelix.Application.Features.General.ContactUs.Commands;
using RENNOTIA.Valtelix.Application.Features.General.Document.Commands;
using RENNOTIA.Valtelix.Application.Features.General.Document.Queries;
using RENNOTIA.Valtelix.Application.Features.General.Exchange.Queries;
using RENNOTIA.Valtelix.Application.Features.General.Letter.Commands;
using RENNOTIA.Valtelix.Application.Features.General.Letter.Exports;
using RENNOTIA.Valtelix.Application.Features.General.Letter.Queries;
using RENNOTIA.Valtelix.Application.Features.General.Meeting.Queries;
using RENNOTIA.Valtelix.Application.Features.General.Quality.Commands;
using RENNOTIA.Valtelix.Application.Features.General.Question.Commands;
using RENNOTIA.Valtelix.Application.Features.General.Task.Commands;
using RENNOTIA.Valtelix.Application.Features.General.Task.Queries;
using RENNOTIA.Valtelix.Application.Features.General.User.Queries;
using RENNOTIA.Valtelix.Application.Features.General.WebsiteLead.Commands;
using RENNOTIA.Valtelix.Application.Features.Hrm.SalaryMails.Queries;
using RENNOTIA.Valtelix.Application.Features.Shared.MyAccount.Queries;
using RENNOTIA.Valtelix.Application.Features.Shared.SalesSale.Queries;
using RENNOTIA.Valtelix.Application.Features.Shared.UserCashTransaction.Queries;
using RENNOTIA.Valtelix.Application.Features.Shared.UserMeeting.Queries;
using RENNOTIA.Valtelix.Application.Features.Shared.UserNotice.Queries;
using RENNOTIA.Valtelix.Application.Features.Shared.UserPayLoan.Queries;
using RENNOTIA.Valtelix.Application.Interfaces.MyAccount.UserMeeting;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Requests.Administration.Organization;
using RENNOTIA.Valtelix.Application.Requests.Base;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.MyAccount.UserDocument;
using RENNOTIA.Valtelix.Domain.MyAccount.UserNote;
using RENNOTIA.Valtelix.Domain.MyAccount.UserTask;
using RENNOTIA.Valtelix.UI.Dal;
using RENNOTIA.Valtelix.UI.Enums;
using RENNOTIA.Valtelix.UI.Extensions;
using RENNOTIA.Valtelix.UI.Hubs;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Services.Administration;
using RENNOTIA.Valtelix.UI.Utils;
using RENNOTIA.Valtelix.UI.ViewModels.Base;
using RENNOTIA.Valtelix.UI.ViewModels.MyAccount;
using RENNOTIA.Valtelix.UI.ViewModels.RecycleBin;
using RENNOTIA.Valtelix.UI.ViewModels.Variables;
using RENNOTIA.Valtelix.UI.Views.HRM;
using RENNOTIA.Valtelix.UI.Views.MyAccountField;
using RENNOTIA.Valtelix.UI.Views.RecycleBin;
using Swashbuckle.AspNetCore.SwaggerGen;
using Utils;
using Utils.Serialization;

namespace RENNOTIA.Valtelix.UI.Services.v1;

public partial class GeneralApi : BaseApi
{
    /// <summary>
    /// Sends an SSO authorization code to the external service for checking and returns the data
    /// dictionary it gives back. Any error flag in the response becomes an exception that carries
    /// the service message.
    /// </summary>
    [NonAction]
    public async Task<Dictionary<string, object>> SSOAuthorizationCodeCheckAsync(string authorizationCode, string clientId)
    {
        var rootUrl = ContextManager.BaseUrlAddress;
        // The redirect URI is the site base address plus "/login", escaped as one data string. It
        // is passed with the code, so it should match the value used when the code was issued.
        string redirectUri = Uri.EscapeDataString(rootUrl + "/login");

        var result = new Dictionary<string, object>();
        var response = await _talrozaService.CheckAuthorizationCodeAsync(authorizationCode, clientId, redirectUri);
        if (response.Error)
            throw new Exception("Error Login: " + response.Message);
        return response.Data;
    }

    /// <summary>
    /// Runs the whole login and reports failures through the ResultModel instead of throwing,
    /// because every exception is caught at the end. A module above NONE is stamped on the device
    /// details and on the resulting login info. The cloud branch may return early with either an
    /// error or a MultiSerial list. The single-database branch always looks the user up by user
    /// name, whatever checkByUserName says.
    /// </summary>
    [NonAction]
    public async Task<LoginInfoResultModel> LoginProccessAsync(LoginParamModel model, string? token = null, string? tempRouteSerial = null, bool checkByUserName = false, int serverIndex = 0, string clientId = "", GheyasModule module = GheyasModule.NONE)
    {
        ResultModel result = new ResultModel();
        // Replacing a null model lets the later reads of UserName, Password and RegistrationSystem
        // go ahead without null checks.
        model ??= new LoginParamModel();
        if (module > 0)
        {
            model.RegistrationSystem ??= new DeviceDetailsModel();
            model.RegistrationSystem.Module = module;
        }
        try
        {
            TGn_LoginInfo? loginInfoModel;
            if (AppConfigurationManager.AppSettings.IsCloud)
            {
                Dictionary<string, TGn_LoginInfo?> cloudDbName = new Dictionary<string, TGn_LoginInfo?>();
                List<string> lockSerials = new List<string>();
                // A route serial given by the caller limits the search to that one serial.
                // Otherwise the user name is treated as a mobile number, and every lock serial
                // tied to it is fetched.
                if (tempRouteSerial.IsNotEmpty())
                {
                    lockSerials.Add(tempRouteSerial);
                }
                else lockSerials = (await _talrozaService.GetLockSerialsByMobileNoAsync(model.UserName)).ToList();

                string msg1 = "";
                // Each serial is tried on its own. An exception for one serial is caught below so
                // the others are still tried.
                foreach (var lockSerial in lockSerials)
                {
                    // A serial that repeats in the list is skipped, so the dictionary Add further
                    // down never sees a duplicate key.
                    if (cloudDbName.ContainsKey(lockSerial))
                        continue;
                    // Serials without a matching "G"-prefixed database on the server are skipped
                    // without querying.
                    var isExistDb = await IsExistDataBaseAsync(lockSerial);
                    if (!isExistDb)
                        continue;
                    try
                    {
                        // Fills a missing device name with "web", but only when an SSO address is
                        // configured. Otherwise the name stays empty.
                        if (string.IsNullOrEmpty(model?.RegistrationSystem?.DeviceName))
                        {
                            model.RegistrationSystem ??= new DeviceDetailsModel();
                            if (!string.IsNullOrEmpty(AppConfigurationManager.AppSettings.SsoAddress))
                            {
                                model.RegistrationSystem.DeviceName = "web";
                            }
                        }

                        // Queries the per-serial database with the caller's checkByUserName flag
                        // and the token as the access key. GetDetails is set so the full login
                        // info comes back.
                        loginInfoModel = (await _mediator.Send(new GenerateLoginInfoQuery
                        {
                            DatabaseName="G"+lockSerial,
                            UserName = model.UserName,
                            Password = model.Password,
                            CheckByUserName = checkByUserName,
                            Device = model.RegistrationSystem,
                            Lang = model.Lang,
                            GetDetails = true,
                            AccessKey = token,
                            WebUserId=model.WebUserId,

                        })).Data;
                        // A null result means the credentials did not match in this database. The
                        // serial is then left out of the candidates.
                        if (loginInfoModel == null)
                            continue;
                        // The token cookie value has the form "sessionId:serverIndex", for example
                        // "abc:0".
                        if (loginInfoModel != null && string.IsNullOrEmpty(loginInfoModel.SessionId).Not())
                        {
                            const string tokenCookie = "token";
                            CookieManager.SetValue(tokenCookie, $"{loginInfoModel?.SessionId}:{serverIndex}", false, DateTime.MinValue);
                        }

                        // The connection section is looked up from the server index and the serial
                        // that the login info reports.
                        var sectionConnection = ConnectionManager.GetConnectionSection(serverIndex, loginInfoModel.LockSerial);
                        loginInfoModel.ConnectionSection = sectionConnection;
                        loginInfoModel.ActiveModule = module > 0 ? module : GheyasModule.NONE;


                        // A null lock header stops this serial with an exception. The exception is
                        // caught below, and its message can become the final error.
                        var lockHeader = await _talrozaService.GetLockHeaderAsync(lockSerial);
                        if (lockHeader == null) throw new Exception("اطلاعات لیسانس نرم افزار نامعتبر!");
                        // Expiry comes from the lock header's ToDate, read as a Persian date and
                        // converted to a DateTime. ExpireDateLocal holds the same moment converted
                        // back for display.
                        DateTime? validationToDate = lockHeader.ToDate.GetPersian10().GetDateTime();

                        loginInfoModel.ExpireDate = validationToDate;
                        loginInfoModel.ExpireDateLocal = validationToDate?.GetSystemDate();

                        // A date that cannot be read counts as expired, just as a date already in
                        // the past does. Only the date part of now is compared.
                        if (validationToDate==null
                            || DateTime.Now.Date > validationToDate)
                        {
                            loginInfoModel.IsExpiredDate = true;
                        }
                        cloudDbName.Add(lockSerial, loginInfoModel);
                    }
                    catch (Exception ex)
                    {
                        // Only the last failure message is kept. It is reported only when no
                        // serial succeeded at all.
                        msg1 = ex.Message;
                    }
                }

                // Clearing the route serial here means the route_serial cookie is removed further
                // down on every cloud login.
                tempRouteSerial = null;
                // With no usable serial, the caller gets the last caught message, or the generic
                // wrong user name or password text when nothing was caught.
                if (cloudDbName.Count == 0)
                {
                    result.Result = false;
                    result.ErrorMessage.Add(msg1.IsNotEmpty() ? msg1 : _translate.UserNameOrPasswordIncorrect);
                    return new LoginInfoResultModel { Result = result };
                }

                // Exactly one match that has not expired leads to a normal login. Two or more
                // matches, or a single expired one, fall through to the account chooser.
                if (cloudDbName.Count == 1 && cloudDbName.First().Value.IsExpiredDate == false)
                {
                    loginInfoModel = cloudDbName.First().Value;
                    loginInfoModel.ActiveModule = module > 0 ? module : GheyasModule.NONE;
                }
                else
                {

                    var loginList = new List<LoginMultiSerial>();
                    // The candidate dictionary is kept in the session, so a later request can
                    // finish the login with the serial the user picks.
                    SessionManager.TempMultiSerialLogin = cloudDbName;
                    foreach (var dbName in cloudDbName)
                    {
                        // The first user of each cloud database supplies the mobile number and web
                        // user id for the portal key. The values from the login info are used when
                        // that user or its fields are null.
                        var firstUser = (await _mediator.Send(new GetCloudFirstUserQuery
                        {
                             DatabaseName = "G"+dbName.Value.LockSerial
                        })).Data;
                        // The key is built as "1:mobile:webUserId:0:companyName:serial" and then
                        // encoded with CodeStringDotNet. For example, serial 123 for company Acme
                        // gives "1:<mobile>:<id>:0:Acme:123" before encoding.
                        string key = (
                            "1:"
                            + (firstUser?.MobileNo ?? dbName.Value.MobileNo) + ":"
                            + (firstUser?.WebUserId ?? dbName.Value.WebUserId) + ":0:"
                            + dbName.Value.CompanyName + ":"
                            + dbName.Value.LockSerial
                        ).CodeStringDotNet();

                        var loginMultiSerial = new LoginMultiSerial
                        {
                            Serial = dbName.Key,
                            AccountName = dbName.Value.CompanyName,
                            ExpireDate = dbName.Value.ExpireDate?.GetSystemDate(),
                            IsExpiredDate = dbName.Value.IsExpiredDate,
                            PortalKey = key
                        };

                        loginList.Add(loginMultiSerial);
                    }

                    // When the request carries Info, no chooser is returned. The caller gets an
                    // error of "ExpireDate:" followed by the first candidate's expiry.
                    if (model.Info.IsNotEmpty())
                    {
                        result.Result = false;
                        result.ErrorMessage.Add("ExpireDate:" + cloudDbName.First().Value.ExpireDate?.GetSystemDate());
                        return new LoginInfoResultModel { Result = result };
                    }

                    // This model carries only the serial list and the active module. No session or
                    // connection is set up until a serial is chosen.
                    var loginModel = new LoginInfoModel
                    {
                        MultiSerial = loginList
                    };
                    loginModel.ActiveModule = module > 0 ? module : GheyasModule.NONE;
                    return new LoginInfoResultModel { LoginInfo = loginModel, Result = result };
                }
            }
            else
            {
                // Outside cloud mode, the database name comes from the server index instead of a
                // lock serial.
                var databaseName = GetDatabaseName(serverIndex);
                loginInfoModel = (await _mediator.Send(new GenerateLoginInfoQuery
                {
                    DatabaseName = databaseName,
                    UserName = model.UserName,
                    Password = model.Password,
                    CheckByUserName = true,
                    Device = model.RegistrationSystem,
                    Lang = model.Lang,
                    GetDetails = true,
                    AccessKey=token
                })).Data;
                // A failed lookup writes a "Login" log row with the failed-login text to the
                // database for that server index before it returns the wrong-credentials error.
                if (loginInfoModel == null)
                {
                    // A null user name is replaced by the token, so the log row still records an
                    // identifier.
                    model.UserName ??= token;
                    var sqlParam = new Dictionary<string, object>();
                    var sqlLog = _generalQuery.InsertLogSql("Login", model.UserName, null, "Ins",
                        _translate.LoginFailed, model.UserName.NullIf("null"), sqlParam, "0", 0);
                    await RepositoryServices.RunExecuteCommandAsync(GetConnection(serverIndex), sqlLog, sqlParam);
                    result.Result = false;
                    result.ErrorMessage.Add(_translate.UserNameOrPasswordIncorrect);
                    return new LoginInfoResultModel { Result = result };
                }

                var sectionConnection = ConnectionManager.GetConnectionSection(serverIndex, loginInfoModel.LockSerial);
                loginInfoModel.ConnectionSection = sectionConnection;

                if (string.IsNullOrEmpty(loginInfoModel?.SessionId).Not())
                {
                    const string tokenCookie = "token";
                    CookieManager.SetValue(tokenCookie, $"{loginInfoModel?.SessionId}:{serverIndex}", false, DateTime.MinValue);
                }
            }

            // The server index cookie is written on every successful path that reaches here, cloud
            // or not.
            const string serverIndexCookie = "server_index";
            CookieManager.SetValue(serverIndexCookie, serverIndex.ToString());

            // The route_serial cookie is set only when a route serial remains. It is null after
            // any cloud login, so only single-database logins can keep it. In every other case it
            // is removed.
            if (tempRouteSerial.IsNotEmpty())
            {
                const string serialCookie = "route_serial";
                CookieManager.SetValue(serialCookie, tempRouteSerial);
            }
            else CookieManager.Remove("route_serial");

            // LoginResultAsync gets the chosen login info, the request Info, the server index, the
            // user-name flag and the token. It produces the final login model.
            var loginResult = await LoginResultAsync(loginInfoModel, model?.Info, serverIndex, checkByUserName,token);
            if (AppConfigurationManager.AppSettings.IsCloud &&
                AppConfigurationManager.AppSettings.SsoAddress.IsNotEmpty())
            {
                // For cloud with SSO, an error code of "6" from LoginResultAsync is copied into
                // the result's error list, so callers can see it there as well as on the login
                // info.
                if (loginResult.ErrorMessage == "6")
                {
                    result.ErrorMessage.Add("6");
                    return new LoginInfoResultModel { LoginInfo = loginResult, Result = result };
                }
            }



            return new LoginInfoResultModel { LoginInfo = loginResult, Result = result };
        }
        catch (Exception e)
        {
            var message = e.Message;
            // The retry counter lives in the session and grows only when an exception reaches this
            // handler. Failed credentials that return earlier do not count.
            var tryLoginCount = ++SessionManager.TryLoginCount;

            // Connection failures, found by text such as "sql server does not exist" or "config
            // not found", are replaced by a translated cannot-connect message. The raw message
            // still goes into ErrorDescription.
            if (message.ToLower().Contains("sql server does not exist") || message.ToLower().Contains("config not found")) message = _translate.UnableToConnectToServer;

            // From the third caught failure on, the message is prefixed with "captcha", for
            // example "captchaTimeout".
            var tryLogin = tryLoginCount >= 3 ? "captcha" : "";
            result.Result = false;
            result.ErrorMessage.Add(tryLogin + message);
            result.ErrorDescription.Add(e.Message);
            return new LoginInfoResultModel { Result = result };
        }
    }

    /// <summary>
    /// Drops the cached entry for the serial and then, if the machine is online, sends
    /// UpdateLockCommand. The returned ResultModel is new and is marked false only when there is no
    /// internet connection.
    /// </summary>
    private async Task<ResultModel> UpdateLockAsync(string lockSerial, int? seerverIndex = null)
    {
        try
        {
            // Any failure while removing the cache entry is ignored, so the lock update is still
            // attempted.
            await _cacheService.RemoveAsync(lockSerial);
        }
        catch (Exception ex)
        {

        }
        
        var result = new ResultModel();

        // Without an internet connection the command is never sent, and Result is set to false.
        if (TeamTools.IsInternetConnected().Not())
        {
            result.Result = false;
            return result;
        }

        await _mediator.Send(new UpdateLockCommand
        {
            LockSerial = lockSerial
        });

        // The mediator response is not read, so the returned result does not show whether the
        // update worked.
        return result;
    }

    /// <summary>
    /// Passes the filter to the external service and returns its web user list unchanged.
    /// </summary>
    private async Task<List<WebUserServiceModel>> GetWebUserListAsync(string filter)
    {
        var result = await _talrozaService.GetWebUserListAsync(filter);
        return result;
    }

    /// <summary>
    /// Fetches tickets for the logged-in user's web user id, converted with ToLong(-1), and for
    /// that user's lock serial.
    /// </summary>
    private async Task<List<TicketServiceModel>> GetUserTicketAsync()
    {
        var result = await _talrozaService.GetUserTicketAsync(LoginInfo.WebUserId.ToLong(-1), LoginInfo.LockSerial);
        return result;

    }

    private static int GenerateRandomNo()
    {
        int min = 10000;
        int max = 99999;
        // RandomNumberGenerator.GetInt32 excludes the upper bound, so results run from 10000 to
        // 99998, always five digits.
        return System.Security.Cryptography.RandomNumberGenerator.GetInt32(min, max);
    }

    /// <summary>
    /// Cloud databases are named "G" plus the lock serial. DB_ID returns NULL for an unknown name,
    /// and the query result is tested with IsNotEmpty.
    /// </summary>
    private async Task<bool> IsExistDataBaseAsync(string lockSerial)
    {
        var sqlParam = new Dictionary<string, object> { { "dbName", "G" + lockSerial } };
        var isExistDb = (await RepositoryServices.RunGetSqlResultAsync(
            ConnectionManager.GetConnection(true), "SELECT DB_ID(@dbName)", sqlParam)).IsNotEmpty();
        return isExistDb;
    }



    /// <summary>
    /// Files without an extension, or with a .bak extension in any letter case, are shown in the
    /// tree.
    /// </summary>
    private static bool IsShowInTree(string path)
    {
        return Path.GetExtension(path).IsEmpty() || Path.GetExtension(path)?.ToLower() == ".bak";
    }

    /// <summary>
    /// .bak files get an icon path prefixed with the root URL. Every other file gets the relative
    /// path "img/file.png".
    /// </summary>
    private static string ChooseIcon(string path)
    {
        return Path.GetExtension(path)?.ToLower() == ".bak"
            ? ContextManager.GetRootUrl + "img/bak.png"
            : "img/file.png";
    }

    /// <summary>
    /// Masks the first seven characters with '*' and keeps the rest. For example, "12345678901"
    /// becomes "*******8901". Input of seven characters or fewer is fully masked.
    /// </summary>
    private string MobileScratch(string userMobile)
    {
        var result = string.Empty;
        for (var i = 0; i < userMobile.Length; i++)
        {
            var character = i < 7 ? '*' : userMobile[i];
            result += character;
        }

        return result;
    }

    private static string GetParameterValue(string parameters, string paramName)
    {
        // Parameters have the form "name^value|name^value". Names are compared without regard to
        // case, and the first match wins. For example, "a^1|B^2" with "b" gives "2".
        var param = parameters.Split('|')
            .FirstOrDefault(x => x.Split('^')[0].ToLower() == paramName.ToLower());
        // Everything after the first '^' is returned, so a value that contains '^' stays whole. An
        // entry with no '^' at all returns the whole entry, because IndexOf gives -1.
        if (param != null) return param[(param.IndexOf("^", StringComparison.Ordinal) + 1)..];
        return string.Empty;
    }

    /// <summary>
    /// Builds "type:name=value" entries joined by '|'. The type is the lower-cased control type
    /// name, for example "field:code=5|checkbox:active=1".
    /// </summary>
    private static string GetReportParamsValue(List<ReportParamValueModel> param)
    {
        var stringValue = "";
        for (var i = 0; i < param.Count; i++)
        {
            if (i > 0) stringValue += "|";
            // Search controls are written under the Lookup type name. The caption string below
            // uses the same rule, so the two strings line up entry by entry.
            stringValue += (param[i].CtrlType == ControlType.Search ? ControlType.Lookup.ToString().ToLower() :
                param[i].CtrlType.ToString().ToLower()) + ":";
            stringValue += param[i].Name + "=";
            switch (param[i].CtrlType)
            {
                case ControlType.Field:
                case ControlType.Search:
                    stringValue += param[i].Value;
                    break;
                case ControlType.Date:
                    if (param[i].Value.IsNotEmpty())
                    {
                        // Dates named taDate or taDateM, in any case, become end of day at
                        // 23:59:59 and are formatted with the time. Other dates are written as
                        // date only. An empty date leaves nothing after the '='.
                        if (param[i].Name.ToLower() == "tadate" || param[i].Name.ToLower() == "tadatem")
                            stringValue += param[i].Value.GetSystemDate("23:59:59")?.ToStringDate(true);
                        else
                            stringValue += param[i].Value.GetSystemDate()?.ToStringDate();
                    }

                    break;
                case ControlType.CheckBox:
                    // Only the text "true", in any case, gives "1". Any other value, including an
                    // empty one, gives "0".
                    if (param[i].Value.ToLower() == "true")
                    {
                        stringValue += "1";
                    }
                    else stringValue += "0";

                    break;
                default:
                    stringValue += param[i].Value;
                    break;
            }
        }

        return stringValue;
    }

    /// <summary>
    /// Uses the same "type:name=" layout and ordering as GetReportParamsValue, but writes each
    /// parameter's caption instead of its value.
    /// </summary>
    private static string GetReportParamsCaption(List<ReportParamValueModel> param)
    {
        var stringValue = "";
        for (var i = 0; i < param.Count; i++)
        {
            if (i > 0) stringValue += "|";
            stringValue += (param[i].CtrlType == ControlType.Search ? ControlType.Lookup.ToString().ToLower() : param[i].CtrlType.ToString().ToLower()) + ":";
            stringValue += param[i].Name + "=" + param[i].Caption;
        }

        return stringValue;
    }

    /// <summary>
    /// Filter entries are separated by '~', and each starts with a property name followed by '^'.
    /// Each property name is replaced by its column name. Entries with no mapped column are
    /// dropped. When the model or filter is empty, or nothing maps, the result is "WHERE 1=1".
    /// </summary>
    private string GetMappedFilter(string filter, string modelName, string reportName)
    {
        if (modelName.IsEmpty()) return "WHERE 1=1";
        if (filter.IsEmpty()) return "WHERE 1=1";
        var lst = new List<string>();
        var splitFilter = filter.Split("~");
        // The model is found by its type name, so a name that does not resolve gives null. Every
        // entry then fails to map, and the default clause is returned.
        var type = Type.GetType(modelName);

        foreach (var t in splitFilter)
        {
            var splitWhere = t.Split("^");
            var propertyName = splitWhere[0];

            // PrintAttribute can hold a column name for each report. It is used only when a report
            // name is given.
            var localDb = type?.GetProperty(propertyName)?.GetCustomAttribute<PrintAttribute>()?
                .GetModels();


            string? columnName = null;
            if (localDb is { Count: > 0 } && reportName.IsNotEmpty())
            {
                var printModel = localDb.FirstOrDefault(x => x.ReportName == reportName);

                columnName = printModel?.ColumnName;
                // When the PrintAttribute entry for the report is missing or has no column name,
                // the name from ColumnAttribute is used instead.
                if (columnName.IsEmpty())
                    columnName = type?.GetProperty(propertyName)?.GetCustomAttribute<ColumnAttribute>()?
                        .Name;
            }
            else
                columnName = type?.GetProperty(propertyName)?.GetCustomAttribute<ColumnAttribute>()?
                    .Name;

            if (columnName.IsNotEmpty())
            {
                splitWhere[0] = columnName;
                lst.Add(splitWhere.Join("^"));
            }
        }

        // The mapped entries are joined back with '~', keeping everything after each name as it
        // was.
        if (lst.Count > 0) return lst.Join("~");

        return "WHERE 1=1";
    }    

    /// <summary>
    /// Maps a comma-separated sort list such as "Name desc,[Age]" to "[col1] desc,[col2] ". The
    /// brackets are removed from each name before lookup. Entries without a mapped column are
    /// dropped, and an empty string comes back when nothing maps.
    /// </summary>
    private string GetMappedSort(string sort, string modelName, string reportName)
    {
        if (modelName.IsEmpty()) return "";
        if (sort.IsEmpty()) return "";
        var lst = new List<string>();
        var splitFilter = sort.Split(",");
        var type = Type.GetType(modelName);
        foreach (var t in splitFilter)
        {
            var propertyName = t.Split(" ")[0].Replace("[", "").Replace("]", "");

            var localDb = type?.GetProperty(propertyName)
                ?.GetCustomAttribute<PrintAttribute>()?.GetModels();

            string? columnName = null;
            if (localDb is { Count: > 0 } && reportName.IsNotEmpty())
            {
                var printModel =  localDb.FirstOrDefault(x => x.ReportName == reportName);

                columnName = printModel?.ColumnName;
                if (columnName.IsEmpty())
                    columnName = type?.GetProperty(propertyName)?.GetCustomAttribute<ColumnAttribute>()?
                        .Name;
            }
            else
                columnName = type?.GetProperty(propertyName)?.GetCustomAttribute<ColumnAttribute>()?
                    .Name;

            if (columnName.IsNotEmpty())
            {
                // Each mapped entry may hold a space after the name. A bare name has no second
                // part and gets an empty direction.
                var direction = t.Split(" ").ElementAtOrDefault(1) ?? "";
                // A direction other than asc or desc, in any case, is replaced with an empty
                // string, so only those two words from the input reach the output.
                if (!direction.Equals("asc", StringComparison.OrdinalIgnoreCase) &&
                    !direction.Equals("desc", StringComparison.OrdinalIgnoreCase))
                    direction = "";
                // The column name is always wrapped in brackets and followed by a space, even when
                // the direction is empty.
                lst.Add("[" + columnName + "] " + direction);
            }
        }
        if (lst.Count > 0) return lst.Join(",");

        return "";
    }
    
}
