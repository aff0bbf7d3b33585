/*
 * Handles login and a set of private helpers for the partial GeneralApi class. An
 * authorization-code login builds a LoginParamModel and passes it to LoginProccessAsync. In cloud
 * mode that method tries one database per lock serial, named "G" plus the serial. Otherwise it
 * uses the single database chosen by serverIndex. It stores the session, server and route cookies,
 * then hands the chosen login info to LoginResultAsync. The other helpers check that a serial's
 * database exists, refresh a cached lock, mask mobile numbers, and turn report parameter, filter
 * and sort strings into the formats that reports and printing consume.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using ClosedXML.Excel;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using RENNOTIA.Valtelix.Application.Common.Extension.BaseData;
using RENNOTIA.Valtelix.Application.Common.Helpers;
using RENNOTIA.Valtelix.Application.Contracts.Caching;
using RENNOTIA.Valtelix.Application.Contracts.Persistence.General;
using RENNOTIA.Valtelix.Application.DTOs.Common.Lock;
using RENNOTIA.Valtelix.Application.DTOs.General.User;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Features.Common.Lock.Commands;
using RENNOTIA.Valtelix.Application.Features.Common.Login.Queries;
using RENNOTIA.Valtelix.Application.Features.Common.TableInfo.Queries;
using RENNOTIA.Valtelix.Application.Features.Common.TableTree.Queries;
using RENNOTIA.Valtelix.Application.Features.General.GlobalSetting.Queries;
using RENNOTIA.Valtelix.Application.Features.General.Old.Queries;
using RENNOTIA.Valtelix.Application.Features.General.Ticket.Commands.CreateTicket;
using RENNOTIA.Valtelix.Application.Features.General.Ticket.Queries;
using RENNOTIA.Valtelix.Application.Features.General.User.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Domain.Entities.General;
using RENNOTIA.Valtelix.UI.Common.Helpers.Http;
using RENNOTIA.Valtelix.UI.Dal;
using RENNOTIA.Valtelix.UI.Models;
using RENNOTIA.Valtelix.UI.Utils;
using Utils;
using TeamTools = Utils.TeamTools;


namespace RENNOTIA.Valtelix.UI.Services.v1
{
    public partial class GeneralApi : BaseApi
    {
        #region LoginAfterValidatedAuthCodeAsync
        /// <summary>
        /// Runs after the authorization code has already been validated, so the login rests only on
        /// the web user id and not on a user name or password.
        /// </summary>
        [NonAction]
        public async Task<LoginInfoResultModel> LoginAfterValidatedAuthCodeAsync(string webUserCode, string redirectUri, string ls)
        {
            // WebUserId comes from ToInt on the code string. GenerateLoginInfoQuery in the cloud
            // path receives it as the user identity.
            var loginModel = new LoginParamModel()
            {
                WebUserId = webUserCode.ToInt()
            };
            
            // Only redirects using this scheme get a RegistrationSystem here. For every other
            // redirect it stays null unless LoginProccessAsync creates it later.
            if (redirectUri.StartsWithIgnoreCase("meldevik://")) // بعد از فعال سازی و بازکردن ابرا از داخل سناپشن
            {
                loginModel.RegistrationSystem = new DeviceDetailsModel()
                {
                    DeviceType = DeviceType.WebBrowser
                };
            }
            // A non-empty ls becomes tempRouteSerial. The cloud path then tries only that serial
            // and skips the lookup by mobile number.
            string lockSerial = "";
            if (ls.IsNotEmpty())
                lockSerial = ls;

            var info = await LoginProccessAsync(loginModel, null, lockSerial);
            return info;
        }
        #endregion

        #region SSOAuthorizationCodeCheck
        [NonAction]
        public async Task<Dictionary<string, object>> SSOAuthorizationCodeCheckAsync(string authorizationCode, string clientId)
        {
            // The redirect URI has to match the one used when the code was issued, so it is
            // rebuilt from the base address plus "/login" and escaped as a query value.
            string rootUrl = ContextManager.BaseUrlAddress;
            var redirectUri = Uri.EscapeDataString(rootUrl + "/login");
            Dictionary<string, object> result = new();
               var response = await _talrozaService.CheckAuthorizationCodeAsync(authorizationCode, clientId, redirectUri);

            // An error response is raised as an exception carrying the service message, so callers
            // get either the data dictionary or an exception.
            if (response.Error)
                throw new Exception("Error Login: " + response.Message);
            
            return response.Data;
        }
        #endregion

        #region LoginProccessAsync
        /// <summary>
        /// Returns one of four shapes. It can return a failure Result only, a MultiSerial list for
        /// the user to pick an account, or LoginInfo from LoginResultAsync. In the SSO cloud case
        /// it returns LoginInfo with error "6" copied into Result. Every exception is caught and
        /// turned into a failure Result, so callers should check Result rather than catch.
        /// </summary>
        [NonAction]
        public async Task<LoginInfoResultModel> LoginProccessAsync(LoginParamModel model,
             string token = null, string tempRouteSerial = null, bool checkByUserName = false, int serverIndex = 0, string clientId = "", GheyasModule module = GheyasModule.Non)
        {
            ResultModel result = new();

            // A null model becomes an empty one so the property reads below cannot fail.
            if (model == null)
                model = new LoginParamModel();
            // A module other than Non is written onto the device details, creating them if needed.
            // GenerateLoginInfoQuery receives it through Device.
            if (module > GheyasModule.Non)
            {
                if (model.RegistrationSystem == null)
                    model.RegistrationSystem = new DeviceDetailsModel();
                model.RegistrationSystem.Module = module;
            }
            TGn_LoginInfo loginInfoModel = null;
            try
            {
                // Cloud mode keeps one database per license, so a user can match several databases
                // and must choose one when more than one is usable.
                if (AppConfigurationManager.AppSettings.IsCloud)
                {
                    // Keyed by lock serial. This skips repeated serials and collects every
                    // database where login produced info.
                    Dictionary<string, TGn_LoginInfo> cloudDbName = new();
                    var lockSerials = new List<string>();
                    if(tempRouteSerial.IsNotEmpty())
                    {
                        lockSerials.Add(tempRouteSerial);
                    }
                    else
                        lockSerials = (await _talrozaService.GetLockSerialsByMobileNoAsync(model.UserName)).ToList();
                    // Keeps the message of the last serial that threw, if any. It is reported only
                    // when no serial succeeds.
                    string msg1 = "";
                    foreach (var lockSerial in lockSerials)
                    {
                        // بررسی تکراری بودن سریال قفل
                        if (cloudDbName.ContainsKey(lockSerial))
                            continue;

                        // Serials without a matching database are skipped quietly, so they do not
                        // count as failures.
                        var isExistDb = await IsExistDataBaseAsync(lockSerial);
                        if (!isExistDb)
                        {
                            continue;
                        }

                        try
                        {
                            // An SSO-enabled deployment labels an unnamed device as "web". Without
                            // SSO the device name stays empty.
                            if (string.IsNullOrEmpty(model?.RegistrationSystem?.DeviceName))
                            {
                                if (model.RegistrationSystem == null)
                                    model.RegistrationSystem = new DeviceDetailsModel();
                                if (!string.IsNullOrEmpty(AppConfigurationManager.AppSettings.SsoAddress))
                                {
                                    model.RegistrationSystem.DeviceName = "web";
                                }
                            }

                            loginInfoModel = (await _mediator.Send(new GenerateLoginInfoQuery()
                            {
                                DatabaseName = "G" + lockSerial,
                                UserName = model.UserName,
                                Password = model.Password,
                                CheckByUserName = checkByUserName,
                                Device = model.RegistrationSystem,
                                Lang = model.Lang,
                                GetDetails = true,
                                AccessKey = token,
                                WebUserId = model.WebUserId,
                            })).Data;

                            // No login info means the credentials did not match in this database,
                            // so the loop moves on to the next serial.
                            if (loginInfoModel == null)
                            {
                                continue;
                            }

                            // Each serial that succeeds overwrites the token cookie with
                            // "sessionId:serverIndex", so with several matches the cookie holds
                            // the last one's session.
                            if (loginInfoModel != null && !string.IsNullOrEmpty(loginInfoModel.SessionId))
                            {
                                string mod = "token";
                                CookieManager.SetValue(mod, $"{loginInfoModel?.SessionId}:{serverIndex}");
                            }

                            loginInfoModel.ConnectionSection =
                                ConnectionManager.GetConnectionSection(serverIndex, loginInfoModel.LockSerial);

                            loginInfoModel.ActiveModule = module > GheyasModule.Non ? module : GheyasModule.Non;

                            // The license header from the service supplies the expiry date. A
                            // missing header throws, and the catch below records it in msg1.
                            var lockHeader = await _talrozaService.GetLockHeaderAsync(lockSerial);

                            if (lockHeader == null)
                                throw new Exception("اطلاعات لیسانس نرم افزار نامعتبر!");

                            var validationToDate = lockHeader.ToDate.GetPersian10().GetDateTime();
                            loginInfoModel.ExpireDate = validationToDate;
                            loginInfoModel.ExpireDateLocal = validationToDate?.GetSystemDate();

                            // A missing or past expiry date marks the license as expired but keeps
                            // it in the result. Expired accounts can still appear in the
                            // multi-serial list.
                            if (validationToDate is null ||
                                DateTime.Now.Date > validationToDate)
                            {
                                loginInfoModel.IsExpiredDate = true;
                            }

                            // Add would throw on a duplicate key, but the ContainsKey check at the
                            // top of the loop prevents that.
                            cloudDbName.Add(lockSerial, loginInfoModel);
                        }
                        catch (Exception ex)
                        {
                            msg1 = ex.Message;
                        }

                    }

                    // Clearing the route serial means the cloud path always removes the
                    // route_serial cookie further down.
                    tempRouteSerial = null;
                    // If no serial produced login info, the error is msg1 when some serial threw,
                    // or else the generic wrong-credentials text.
                    if (cloudDbName.Count == 0)
                    {
                        result.Result = false;
                        result.ErrorMessage.Add(msg1.IsNotEmpty() ? msg1 : _translate.UserNameOrPasswordIncorrect);
                        return new LoginInfoResultModel()
                        {
                            Result = result
                        };
                    }
                    // Direct login happens only for exactly one non-expired match. One expired
                    // match still goes to the list branch, so it is reported rather than entered.
                    if (cloudDbName.Count == 1 && !cloudDbName.First().Value.IsExpiredDate)
                    {
                        loginInfoModel = cloudDbName.First().Value;
                        loginInfoModel.ActiveModule = module > GheyasModule.Non ? module : GheyasModule.Non;
                    }
                    else
                    {
                        var loginList = new List<LoginMultiSerial>();
                        // The matches are kept in the session so a later request can finish login
                        // for the serial the user picks.
                        SessionManager.TempMultiSerialLogin = cloudDbName;
                        foreach (var dbName in cloudDbName)
                        {
                            var firstUser =
                                (await _mediator.Send(new GetCloudFirstUserQuery() { DatabaseName = "G" + dbName.Value.LockSerial }))
                                .Data;

                            // The portal key joins "1", the mobile number, the web user id, "0",
                            // the company name and the serial, separated by colons, then encodes
                            // the result with CodeStringDotNet. Mobile and web user id come from
                            // the database's first user when one exists, otherwise from the login
                            // info.
                            string key = ("1:" + (firstUser?.MobileNo ?? dbName.Value.MobileNo) + ":" +
                                          (firstUser?.WebUserId ?? dbName.Value.WebUserId) + ":0:" +
                                          dbName.Value.CompanyName + ":" + dbName.Value.LockSerial).CodeStringDotNet();
                            var loginMultiSerial = new LoginMultiSerial()
                            {
                                Serial = dbName.Key,
                                AccountName = dbName.Value.CompanyName,
                                IsExpiredDate = dbName.Value.IsExpiredDate,
                                ExpireDate = dbName.Value.ExpireDate?.GetSystemDate(),
                                PortalKey = key
                            };
                            loginList.Add(loginMultiSerial);
                        }

                        // A non-empty Info turns the multi-match case into a failure whose message
                        // starts with "ExpireDate:" and carries the first entry's local expiry
                        // date.
                        if (model.Info.IsNotEmpty())
                        {
                            result.Result = false;
                            result.ErrorMessage.Add("ExpireDate:" + cloudDbName.First().Value.ExpireDate?.GetSystemDate());
                            return new LoginInfoResultModel()
                            {
                                Result = result
                            };
                        }
                        else
                        {
                            // The list branch returns without setting cookies or calling
                            // LoginResultAsync. The session is finished only after the user picks
                            // a serial.
                            var loginModel = new LoginInfoModel() { MultiSerial = loginList };
                            loginModel.ActiveModule = module > GheyasModule.Non ? module : GheyasModule.Non;

                            return new LoginInfoResultModel()
                            {
                                LoginInfo = loginModel,
                                Result = result
                            };
                        }
                        
                    }
                }

                else
                {
                    // The non-cloud path always checks by user name, whatever checkByUserName was
                    // passed, and does not send WebUserId.
                    var databaseName = GetDatabaseName(serverIndex);

                    loginInfoModel = (await _mediator.Send(new GenerateLoginInfoQuery()
                    {
                        DatabaseName = databaseName,
                        UserName = model.UserName,
                        Password = model.Password,
                        CheckByUserName = true,
                        Device = model.RegistrationSystem,
                        Lang = model.Lang,
                        GetDetails = true,
                        AccessKey = token
                    })).Data;

                    if (loginInfoModel == null)
                    {
                        // With no user name the token is used as the logged name. A failed attempt
                        // is written to the log table before the error is returned.
                        model.UserName ??= token;
                        
                        var sqlParam = new Dictionary<string, object>();
                        var sqlLog = _generalQuery.InsertLogSql("Login", model.UserName, null,
                            "Ins", _translate.LoginFailed, model.UserName.NullIf("null"), sqlParam, "0");
                        await RepositoryServices.RunExecuteCommandAsync(GetConnection(serverIndex), sqlLog, sqlParam);

                        result.Result = false;
                        result.ErrorMessage.Add(_translate.UserNameOrPasswordIncorrect);
                        return new LoginInfoResultModel()
                        {
                            Result = result
                        };
                    }

                    loginInfoModel.ConnectionSection =
                        ConnectionManager.GetConnectionSection(serverIndex, loginInfoModel.LockSerial);

                    if (!string.IsNullOrEmpty(loginInfoModel?.SessionId))
                    {
                        string mod = "token";
                        CookieManager.SetValue(mod, $"{loginInfoModel?.SessionId}:{serverIndex}");
                    }
                }

                // Both paths that reach here store the server index. A non-empty route serial is
                // kept, and otherwise any older route_serial cookie is removed.
                CookieManager.SetValue("server_index", serverIndex.ToString(), true, null);

                if (tempRouteSerial.IsNotEmpty())
                {
                    CookieManager.SetValue("route_serial", tempRouteSerial, true, null);
                }
                else
                    CookieManager.Remove("route_serial");

                var loginResult = await LoginResultAsync(loginInfoModel, model?.Info, serverIndex, checkByUserName: checkByUserName, accessKey: token);

                if (AppConfigurationManager.AppSettings.IsCloud && AppConfigurationManager.AppSettings.SsoAddress.IsNotEmpty())
                {
                    // "6" from LoginResultAsync is passed into Result.ErrorMessage only for cloud
                    // SSO deployments. Elsewhere it stays only on LoginInfo.
                    if (loginResult.ErrorMessage == "6")
                    {
                        result.ErrorMessage.Add("6");

                        return new LoginInfoResultModel()
                        {
                            LoginInfo = loginResult,
                            Result = result
                        };
                    }
                }

                return new LoginInfoResultModel()
                {
                    LoginInfo = loginResult,
                    Result = result
                };
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                // "sql server does not exist" and "config not found" are replaced by a friendlier
                // connection message. ErrorDescription still keeps the raw message.
                if (message.ToLower().Contains("sql server does not exist") ||
                    message.ToLower().Contains("config not found"))
                    message = _translate.UnableToConnectToServer;
                // The session counter is incremented on every caught exception. From the third one
                // on, the message is prefixed with "captcha". The first two failures get no
                // prefix, the third gets "captcha" followed by the message.
                var tryLogin = ++SessionManager.TryLoginCount >= 3 ? "captcha" : "";
                result.Result = false;
                result.ErrorMessage.Add(tryLogin+message);
                result.ErrorDescription.Add(ex.Message);
                return new LoginInfoResultModel()
                {
                    Result = result
                };

            }


        }
        #endregion

        #region UpdateLockAsync Sgh_UpdateLock
        /// <summary>
        /// The serial's cache entry is removed first, and any failure in that step is ignored. With
        /// no internet connection, Result is false and UpdateLockCommand is not sent.
        /// </summary>
        private async Task<ResultModel> UpdateLockAsync(string lockSerial, int? seerverIndex= null)
        {
            try
            {
                await _cacheService.RemoveAsync(lockSerial);
            }
            catch 
            {

            }


            ResultModel result = new();
            if (!TeamTools.IsInternetConnected())
            {
                result.Result = false;
                return result;
            }

            await _mediator.Send(new UpdateLockCommand() { LockSerial = lockSerial });
            return result;
        }
        #endregion

        #region GetWebUserListAsync

        /// <summary>
        /// Passes the filter straight to the external service and returns its list unchanged.
        /// </summary>
        private async Task<List<WebUserServiceModel>> GetWebUserListAsync(string filter)
        {
            var result = await _talrozaService.GetWebUserListAsync(filter);
            return result;
        }
        #endregion

        #region UserTicketQuery
        private async Task<List<TicketServiceModel>> GetUserTicketAsync()
        {
            // The ticket lookup uses the current login's web user id, converted with ToLong(-1),
            // together with its lock serial.
            var result = await _talrozaService.GetUserTicketAsync(LoginInfo.WebUserId.ToLong(-1), LoginInfo.LockSerial);
            return result;
        }
        #endregion

        #region Random
        /// <summary>
        /// RandomNumberGenerator.GetInt32 excludes its upper bound, so results run from 10000 to
        /// 99998 and always have five digits.
        /// </summary>
        private static int GenerateRandomNo()
        {
            int _min = 10000;
            int _max = 99999;
            return System.Security.Cryptography.RandomNumberGenerator.GetInt32(_min, _max);
        }
        #endregion

        #region IsExistDataBase In Login
        /// <summary>
        /// DB_ID returns NULL when the database is missing. The database counts as existing when
        /// the query result is not empty. Single quotes in the serial are doubled so the serial
        /// stays inside the SQL string literal.
        /// </summary>
        private async Task<bool> IsExistDataBaseAsync(string lockSerial)
        {
            var isExistDb = (await RepositoryServices.RunGetSqlResultAsync(ConnectionManager.GetConnection(true),
                "SELECT DB_ID('G" + lockSerial?.Replace("'", "''") + "')")).IsNotEmpty();

            return isExistDb;
        }
        #endregion

        #region IsShowInTree
        /// <summary>
        /// Paths with no extension, such as folders, and .bak files appear in the tree. Any other
        /// file is hidden.
        /// </summary>
        private static bool IsShowInTree(string path)
        {
            return (Path.GetExtension(path).IsEmpty() || Path.GetExtension(path)?.ToLower() == ".bak");
        }
        #endregion

        #region ChooseIcon
        private static string ChooseIcon(string path)
        {
            // Only the .bak icon gets the root URL prefix. Every other file gets the relative
            // "img/file.png" path.
            return Path.GetExtension(path)?.ToLower() == ".bak" ? ContextManager.GetRootUrl + "img/bak.png" : "img/file.png";
        }
        #endregion

        #region MobileScratch
          /// <summary>
          /// Replaces the first seven characters with '*' and keeps the rest. For example,
          /// "abcdefghijk" becomes "*******hijk", and input of seven characters or fewer is fully
          /// masked.
          /// </summary>
          private string MobileScratch(string userMobile)
        {
            var mobile = string.Empty;
            for (var i = 0; i < userMobile.Length; i++)
            {
                mobile += (i < 7 ? '*' : userMobile[i]);
            }

            return mobile;
        } 
        #endregion

        #region Report & Dashboard Param

        #region GetParameterValue
        /// <summary>
        /// Entries are separated by '|' and each name is split from its value by the first '^'.
        /// Names match without regard to case. For example, "a^1|b^x^y" with "B" returns "x^y", and
        /// a missing name returns an empty string.
        /// </summary>
        private static string GetParameterValue(string parameters, string paramName)
        {
            var param = parameters.Split('|')
                .FirstOrDefault(x => x.Split('^')[0].ToLower() == paramName.ToLower());
            if (param != null) return param.Substring(param.IndexOf("^", StringComparison.Ordinal) + 1);
            return string.Empty;
        }
        #endregion

        #region GetReportParamsValue
        /// <summary>
        /// Builds "type:name=value" entries joined by '|'. TimeSpan parameters are labelled "label"
        /// but keep their raw value.
        /// </summary>
        private static string GetReportParamsValue(List<ReportParamValueModel> param)
        {
            string newParam = "";
            for (int i = 0; i < param.Count; i++)
            {
                if (i > 0)
                    newParam += "|";

                newParam += (param[i].CtrlType == ControlType.TimeSpan ? ControlType.Label.ToString().ToLower() : param[i].CtrlType.ToString().ToLower()) + ":";
                newParam += param[i].Name + "=";

                switch (param[i].CtrlType)
                {
                    case ControlType.HotIdea:
                    case ControlType.TimeSpan:
                        newParam += param[i].Value;
                        break;
                    case ControlType.Date:
                        if (param[i].Value.IsNotEmpty())
                        {
                            // The end-date parameters "tadate" and "tadatem" are converted at
                            // 23:59:59 so the whole last day is included. Other dates use
                            // GetSystemDate's default time, and an empty date adds nothing after
                            // '='.
                            if (param[i].Name.ToLower() == "tadate" || param[i].Name.ToLower() == "tadatem")
                                newParam += param[i].Value.GetSystemDate("23:59:59")?.ToStringDate(true);
                            else
                                newParam += param[i].Value.GetSystemDate()?.ToStringDate();
                        }

                        break;
                    case ControlType.CheckBox:
                        // Only the text "true", in any case, gives "1". Any other value gives "0",
                        // so a checkbox named Active set to "True" becomes "checkbox:Active=1".
                        if (param[i].Value.ToLower() == "true")
                        {
                            newParam += "1";
                        }
                        else
                            newParam += "0";


                        break;
                    default:
                        newParam += param[i].Value;
                        break;
                }
            }

            return newParam;
        }
        #endregion

        #region GetReportParamsCaption
        /// <summary>
        /// Same layout as GetReportParamsValue, including the TimeSpan-to-label rule, but each
        /// entry carries the display caption instead of the converted value.
        /// </summary>
        private static string GetReportParamsCaption(List<ReportParamValueModel> param)
        {
            string caption = "";
            for (int i = 0; i < param.Count; i++)
            {
                if (i > 0)
                    caption += "|";

                caption += (param[i].CtrlType == ControlType.TimeSpan ? ControlType.Label.ToString().ToLower() : param[i].CtrlType.ToString().ToLower()) + ":";
                caption += param[i].Name + "=" + param[i].Caption;
            }

            return caption;
        }
        #endregion

        #region FilterMap for PrintAtrib
        /// <summary>
        /// The filter is a '~'-separated list of "property^..." entries. Each property name is
        /// replaced by its database column, found through reflection on the type that Type.GetType
        /// resolves from modelName.
        /// </summary>
        private string GetMappedFilter(string filter, string modelName, string reportName)
        {
            // Empty input and a filter in which no entry maps both give "WHERE 1=1". A mapped
            // result instead comes back as the joined entries with no WHERE keyword.
            if (modelName.IsEmpty()) return "WHERE 1=1";
            if (filter.IsEmpty()) return "WHERE 1=1";

            List<string> filters = [];
            var tempFilter = filter.Split("~");
            Type type = Type.GetType(modelName);

            foreach (var x in tempFilter)
            {
                var subFilter = x.Split("^");
                var filterKey = subFilter[0];
                var attr = type.GetProperty(filterKey)?.GetCustomAttribute<Application.Attribute.PrintAttribute>()
                    ?.GetModels();

                string columnName = null;
                // A PrintAttribute entry for this report name wins. If none matches, the
                // property's Column attribute name is used, and with no report name only the
                // Column attribute is consulted.
                if (attr is { Count: > 0 } && reportName.IsNotEmpty())
                {
                    columnName = attr.FirstOrDefault(y => y.ReportName == reportName)?.ColumnName;
                    if (columnName.IsEmpty())
                        columnName = type.GetProperty(filterKey)?.GetCustomAttribute<ColumnAttribute>()?.Name;
                }
                else
                {
                    columnName = type.GetProperty(filterKey)?.GetCustomAttribute<ColumnAttribute>()?.Name;
                }

                // Entries whose property has no mapped column are dropped, not passed through.
                // With Name mapped to "FullName" and Code unmapped, "Name^like^x~Code^=^5" becomes
                // "FullName^like^x".
                if (columnName.IsNotEmpty())
                {
                    subFilter[0] = columnName;

                    filters.Add(string.Join("^", subFilter));
                }
            }

            if (filters.Any())
            {
                var mappedFilter = string.Join("~", filters);

                return mappedFilter;
            }


            return "WHERE 1=1";
        }

        /// <summary>
        /// Maps a comma-separated ORDER BY list of property names to bracketed column names. It
        /// uses the same rules as GetMappedFilter and returns an empty string when nothing maps.
        /// </summary>
        private string GetMappedSort(string sort, string modelName, string reportName)
        {
            if (modelName.IsEmpty()) return "";
            if (sort.IsEmpty()) return "";

            List<string> sorts = [];
            var tempSorts = sort.Split(",");
            Type type = Type.GetType(modelName);

            foreach (var x in tempSorts)
            {
                // Square brackets are stripped before lookup, so "[Name]" and "Name" resolve to
                // the same property.
                var orderColumn = x.Split(" ")[0].Replace("[", "").Replace("]", "");
                string columnName = null;

                var attr = type.GetProperty(orderColumn)?.GetCustomAttribute<Application.Attribute.PrintAttribute>()
                    ?.GetModels();

                if (attr is { Count: > 0 } && reportName.IsNotEmpty())
                {
                    columnName = attr.FirstOrDefault(y => y.ReportName == reportName)?.ColumnName;
                    if (columnName.IsEmpty())
                        columnName = type.GetProperty(orderColumn)?.GetCustomAttribute<ColumnAttribute>()?.Name;
                }
                else
                {
                    columnName = type.GetProperty(orderColumn)?.GetCustomAttribute<ColumnAttribute>()?.Name;
                }


                if (columnName.IsNotEmpty())
                {
                    var direction = x.Split(" ").ElementAtOrDefault(1);
                    // Only ASC or DESC in any case is kept as written, and anything else,
                    // including no direction, becomes ASC. For example, "Name desc,Code" becomes
                    // "[FullName] desc,[CodeCol] ASC" when both properties map.
                    if (!string.Equals(direction, "ASC", StringComparison.OrdinalIgnoreCase) &&
                        !string.Equals(direction, "DESC", StringComparison.OrdinalIgnoreCase))
                        direction = "ASC";
                    sorts.Add($"[{columnName}] {direction}");
                }
            }

            if (sorts.Count>0)
            {
                var mappedFilter = string.Join(",", sorts);

                return mappedFilter;
            }


            return "";
        }
        #endregion

        #endregion
    }
}
