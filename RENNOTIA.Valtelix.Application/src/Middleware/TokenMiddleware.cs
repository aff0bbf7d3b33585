/*
 * Authenticates each request from a client state token before the rest of the pipeline runs, and
 * wraps the downstream call in the request's unit of work. Invoke calls HandleRequest.
 * HandleRequest finds the token through GetToken, lets a few hub and connect paths through,
 * buffers the body into Items["Body"], and loads the login info from the stored web session. It
 * then checks per-service API rights and fills context.User and the X-User-Token header.
 * RejectRequest turns away a request with no valid session: API calls get an
 * UnauthorizedAccessException and other calls are redirected to the login page.
 */
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

using RENNOTIA.Valtelix.Application.Contracts.Common.Interfaces;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Common.Lock;
using RENNOTIA.Valtelix.Application.Enums.Extended.Lock;
using RENNOTIA.Valtelix.Application.Features.Common.Lock.Queries;
using RENNOTIA.Valtelix.Application.Features.Extended.Token.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

using System.Net;
using System.Security.Claims;
using System.Text;
using System.Text.Json;

using Utils;
namespace RENNOTIA.Valtelix.Application.Middleware
{
    public class TokenMiddleware
    {
        private readonly RequestDelegate _next;
        public TokenMiddleware(RequestDelegate next)
        {
            _next = next;
        }
        /// <summary>
        /// Only the next delegate comes in through the constructor; configuration, mediator,
        /// unit-of-work context and token provider are injected per call as Invoke parameters, so
        /// each request resolves its own scoped instances.
        /// </summary>
        public async Task Invoke(
                HttpContext context,
                IConfiguration configuration,
                IMediator mediator,
                IUnitOfWorkContext unitOfWorkContext,
                IClientStateTokenProvider clientStateTokenProvider)
        {
            // A false first item means RejectRequest has already set a redirect, so the pipeline
            // stops here; UnauthorizedAccessException thrown inside HandleRequest propagates out
            // of Invoke unchanged.
            var resultRequest = await HandleRequest(context, configuration, mediator, unitOfWorkContext, clientStateTokenProvider);

            bool isNextInvoke = resultRequest.Item1;
            DateTimeType dateType = resultRequest.Item2;
            if (isNextInvoke)
            {
                // The request's unit of work is committed when the action ends without an exception,
                // and its connection is released either way (an uncommitted one rolls back).
                try
                {
                    await _next.Invoke(context);
                    (context.Items["_unitOfWork"] as IUnitOfWork)?.SaveChanges();
                }
                finally
                {
                    (context.Items["_unitOfWork"] as IUnitOfWork)?.Dispose();
                }
                // A 404 becomes a redirect to the error page, except for POST requests and for the
                // /Error404 path itself, which would otherwise redirect to itself; both sides are
                // lowercased, so the check ignores case.
                if (context.Response.StatusCode == 404 && context.Request.Path.ToStringEmpty().ToLower() != "/Error404".ToLower())
                {
                    if (context.Request.Method.ToLower() != "POST".ToLower())
                    {
                        context.Response.Redirect(ContextManager.BaseUrlAddress + "/Error404");
                    }
                }
                else if (context.Response.StatusCode == 400)
                {
                    var url = context.Request.Path;
                    if (context.Items.ContainsKey("Body"))
                    {
                        context.Items["Body"].ToStringEmpty();
                    }
                }
            }
        }
        /// <summary>
        /// Returns (continue pipeline, date type); the date type stays 0 on every early exit and
        /// comes from the login info only when a session is found.
        /// </summary>
        private async Task<(bool, DateTimeType)> HandleRequest(
                HttpContext context,
                IConfiguration configuration,
                IMediator mediator,
                IUnitOfWorkContext unitOfWorkContext,
                IClientStateTokenProvider clientStateTokenProvider)
        {
            // The path is lowercased once here, and the later comparisons against lowercase
            // literals such as "/home/connect" depend on that.
            string methodPath = context.Request.Path.Value.ToStringEmpty().ToLower();
            bool isNotificationHub = methodPath.Contains("notificationhub", StringComparison.CurrentCultureIgnoreCase);
            bool isOnlineUserHub = methodPath.Contains("onlineusershub", StringComparison.CurrentCultureIgnoreCase);
            var tokenData = GetToken(context, isNotificationHub, isOnlineUserHub);
            string token = tokenData?.Token;
            bool isRequestApi = token.IsNotEmpty();
            // Only the negotiate handshake of the online-users hub skips the token check; other
            // online-users hub calls fall through to the session check below.
            if (context.Request.Path.ToStringEmpty().ToLower() == "/onlineusershub/negotiate")
            {
                return (true, 0);
            }
            else if (isNotificationHub)
            {
                // A notification-hub token that matches neither the fixed key nor the POS key
                // shape does not return here; it falls through to the full session check.
                if (token == "NOTIFICATION_HUB_KEY_PLACEHOLDER" || IsValidPosKey(token))
                {
                    return (true, 0);
                }
            }
            else if (methodPath.ToLower() == "/home/connect")
            {
                return (true, 0);
            }
            // The body is copied into memory so it can be read once here and again by later
            // handlers; the original request stream can be read only once.
            var memoryStream = new MemoryStream();
            await context.Request.Body.CopyToAsync(memoryStream);
            memoryStream.Seek(0, SeekOrigin.Begin);

            using (var reader = new StreamReader(memoryStream, Encoding.UTF8, false, bufferSize: 8192, leaveOpen: true))
            {
                var requestBody = await reader.ReadToEndAsync();
                // The stream is rewound a second time after reading and swapped into Request.Body,
                // so model binding starts at byte 0; the text copy is kept in Items["Body"].
                memoryStream.Seek(0, SeekOrigin.Begin);
                context.Request.Body = memoryStream;
                context.Items.Add("Body", requestBody);
            }

            // When IsFinss is "true" in any casing, the date type of every logged-in request is
            // forced to JalaliPersian further down.
            bool isFinss = configuration.GetSection("Configuration").GetSection("IsFinss").Value.Equals("true", StringComparison.CurrentCultureIgnoreCase);
            bool isNextInvoke = true;
            bool isLoginByToken = false;
            DateTimeType dateType = 0;

            TGn_LoginInfo loginInfo = null;
            if (token.IsNotEmpty())
            {
                // The token yields a session id and a database name, and the stored web session is
                // looked up with both; no session leaves loginInfo null.
                var tokenValues = clientStateTokenProvider.ExtractTokenState(token);
                var query = new GetWebSessionQuery() { SessionId = tokenValues.Session, DatabaseName = tokenValues.DataBaseName };
                var webSessionResult = await mediator.Send(query);
                var webSession = webSessionResult.Data;
                if (webSession != null)
                {
                    // The session's Token field holds the encoded JSON of the login info, which is
                    // decoded and deserialized here.
                    string loginInfoJson = (webSession.Token).DecodeStringDotNet();
                    loginInfo = JsonSerializer.Deserialize<TGn_LoginInfo>(loginInfoJson);
                    isLoginByToken = webSession.IsLoginByToken;
                }
            }

            // Without login info, endpoints carrying NoAuthorized metadata are let through
            // anonymously; all others go to RejectRequest.
            if (loginInfo == null)
            {
                var endpoint = context.GetEndpoint();
                var noAuthorized = endpoint?.Metadata.GetMetadata<NoAuthorized>();
                if (noAuthorized != null)
                {
                    return (true, 0);
                }
                isNextInvoke = RejectRequest(context, methodPath, isRequestApi);
            }
            else
            {
                if (isLoginByToken && loginInfo.LastUpdate != null) { var lastlogin = ((loginInfo.LastUpdate ?? DateTime.Now) - DateTime.Now).TotalHours; }

                // API-device logins not marked by X-Web-Api: true are gated per service by path;
                // for example "/api/v2/accounting/list" requires HasAccounting, or an
                // UnauthorizedAccessException is thrown.
                if (context.Request.Headers["X-Web-Api"] != "true" && loginInfo.RegistrationSystem.DeviceType == Enums.DeviceType.Api)
                {
                    if (methodPath.Contains("saleapi") || methodPath.Contains("api/v2/sale"))
                    {
                        if (!loginInfo.HasSale)
                        {
                            throw new UnauthorizedAccessException("دسترسی به Api سرویس های خرید و فروش برای شما تعریف نشده، لطفا جهت خرید سرویس مورد نظر اقدام نمایید");
                        }
                    }
                    if (methodPath.Contains("accountingapi") || methodPath.Contains("api/v2/accounting"))
                    {
                        if (!loginInfo.HasAccounting)
                        {
                            throw new UnauthorizedAccessException("دسترسی به Api سرویس های حسابداری برای شما تعریف نشده، لطفا جهت خرید سرویس مورد نظر اقدام نمایید");
                        }
                    }
                    if (methodPath.Contains("treasuryapi") || methodPath.Contains("api/v2/treasury"))
                    {
                        if (!loginInfo.HasTreasury)
                        {
                            throw new UnauthorizedAccessException("دسترسی به Api سرویس های خزانه برای شما تعریف نشده، لطفا جهت خرید سرویس مورد نظر اقدام نمایید");
                        }
                    }
                }
                loginInfo.LastRqTime = DateTime.Now;
                if (isFinss) { loginInfo.DateTimeType = DateTimeType.JalaliPersian; }
                context.User = GetClaimsPrincipal(loginInfo);
                // The header is overwritten with the serialized login info, so downstream code
                // reads the full JSON rather than the raw token.
                context.Request.Headers["X-User-Token"] = JsonSerializer.Serialize(loginInfo);
                dateType = loginInfo.DateTimeType;
            }
            // An expired login first calls the app's own /home/expire with its token; excluding
            // that path keeps the call, which passes through this middleware, from triggering
            // itself again.
            if ((loginInfo?.IsExpired ?? false) && methodPath != "/home/expire")
            {
                await TeamTools.ExecuteWebApiAsync<bool>(ContextManager.BaseUrlAddress + "/home/expire", null, token, null, null, null, null, true);
                isNextInvoke = RejectRequest(context, methodPath, isRequestApi);
            }
            return (isNextInvoke, dateType);
        }
        /// <summary>
        /// Order of lookup: hub connections read only the "token" query value; otherwise
        /// X-User-Token header, "token" header, "token" query value, the Authorization header, then
        /// the "result" form field. Null means none was found.
        /// </summary>
        private TokenData GetToken(HttpContext context, bool isNotificationHub, bool isOnlineUserHub)
        {
            if ((isNotificationHub | isOnlineUserHub))
            {
                return new TokenData
                {
                    Token = (context.Request.Query["token"]).ToStringEmpty(),
                    TokenSourceType = "token"
                };
            }
            string token = context.Request.Headers["X-User-Token"].ToStringEmpty();
            if (token.IsNotEmpty())
            {
                return new TokenData
                {
                    Token = token,
                    TokenSourceType = "X-User-Token"
                };
            }
            token = context.Request.Headers["token"].ToStringEmpty();

            if (token.IsNotEmpty())
            {
                return new TokenData
                {
                    Token = (context.Request.Headers["token"]).ToStringEmpty(),
                    TokenSourceType = "HeaderToken"
                };
            }
            token = context.Request.Query["token"].ToStringEmpty();

            if (token.IsNotEmpty())
            {
                return new TokenData
                {
                    Token = (context.Request.Query["token"]).ToStringEmpty(),
                    TokenSourceType = "QueryStringToken"
                };
            }

            if (context.Request.Headers.ContainsKey("Authorization"))
            {
                // The token is the second space-separated part, so "Bearer abc" yields "abc".
                return new TokenData
                {
                    Token = context.Request.Headers["Authorization"].ToStringEmpty().Split(" ")[1],
                    TokenSourceType = "Authorization"
                };
            }

            // The form fallback reads the "result" field, unescapes it and pulls the X-User-Token
            // parameter out with TeamTools.GetParameterValue.
            if (!context.Request.HasFormContentType || !context.Request.Form.ContainsKey("result")) return null;
            var postData = context.Request.Form["result"].ToStringEmpty().Unescape();

            if (postData.IsNotEmpty())
            {
                return new TokenData
                {
                    Token = TeamTools.GetParameterValue(postData, "X-User-Token"),
                    TokenSourceType = "PostData"
                };
            }
            return null;
        }
        /// <summary>
        /// Runs the same "result" form lookup as the last step of GetToken, but labels the source
        /// "X-User-Token" instead of "PostData".
        /// </summary>
        private TokenData GetTokenFromParameter(HttpContext context)
        {
            if (!context.Request.HasFormContentType || !context.Request.Form.ContainsKey("result")) return null;

            var postData = context.Request.Form["result"].ToStringEmpty().Unescape();

            if (postData.IsNotEmpty())
            {
                return new TokenData
                {
                    Token = TeamTools.GetParameterValue(postData, "X-User-Token"),
                    TokenSourceType = "X-User-Token"
                };
            }
            return null;
        }
        private bool IsValidPosKey(string value)
        {
            var pastKeyRaw = value.DecodeStringDotNet();
            var keyParts = pastKeyRaw.Split('|');
            if (keyParts.Length > 1 && keyParts[0].Length == 12 && IPAddress.TryParse(keyParts[1].Split(':')[0], out IPAddress ip) && keyParts[1].Split(':').Length == 2)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Throws for API requests. Otherwise it redirects to /login#clear and returns false,
        /// unless the path is already /login or /home/login; then it returns true so the login page
        /// can load.
        /// </summary>
        private bool RejectRequest(HttpContext context, string methodPath, bool isRequestApi)
        {
            bool isNextInvoke = true;

            // A request counts as an API call when its first path segment ends in "api" or a token
            // was sent; "/saleapi/get" splits into "", "saleapi", "get", so it matches.
            isRequestApi = methodPath.Split("/").Length > 1 && methodPath.Split("/")[1].EndsWith("api") || isRequestApi;

            if (isRequestApi)
            {
                throw new UnauthorizedAccessException("مدت زمان کارکرد آنلاین شما به پایان رسیده است. بایستی مجددا وارد سیستم شوید");
            }
            else if (methodPath != "/Login".ToLower() && methodPath != "/Home/Login".ToLower())
            {
                isNextInvoke = false;
                context.Response.Redirect(ContextManager.BaseUrlAddress + "/login#clear");
            }

            return isNextInvoke;
        }
        /// <summary>
        /// Builds five named claims from the login info; the identity is created without an
        /// authentication type.
        /// </summary>
        private ClaimsPrincipal GetClaimsPrincipal(TGn_LoginInfo loginInfo)
        {
            var claims = new[]
            {
                new Claim("SessionId", loginInfo.SessionId),
                new Claim("UserCode", loginInfo.UserCode.ToString()),
                new Claim("UserName", loginInfo.UserName),
                new Claim("CurrentYear", loginInfo.CurrentYear.ToString()),
                new Claim("BranchCode", loginInfo.BranchCode.ToString()),
            };
            return new ClaimsPrincipal(new ClaimsIdentity(claims));
        }

        /// <summary>
        /// Refreshes the service flags from the lock details fetched by LockSerial with
        /// UseCacheOnly false. A flag is true when any detail has that item's technical code. These
        /// flags are the ones the API path checks above read.
        /// </summary>
        private async Task UpdateLoginInfoLockAsync(TGn_LoginInfo loginInfo, IMediator mediator)
        {
            var lockDetailsResponse = await mediator.Send(new GetLockDetailsQuery { LockSerial = loginInfo.LockSerial, UseCacheOnly = false });
            var lockDetails = lockDetailsResponse.Data;

            loginInfo.HasCurrencySystem = lockDetails.Any(x => x.TechnicalCode == ((int)LockItemType.CurrencySystem).ToInt());
            loginInfo.HasSale = lockDetails.Any(x => x.TechnicalCode == ((int)LockItemType.SaleApi).ToInt());
            loginInfo.HasAccounting = lockDetails.Any(x => x.TechnicalCode == ((int)LockItemType.AccountingApi).ToInt());
            loginInfo.HasTreasury = lockDetails.Any(x => x.TechnicalCode == ((int)LockItemType.TreasuryApi).ToInt());
            var onlineUserItem = lockDetails.FirstOrDefault(x => x.TechnicalCode.ToInt() == (int)LockItemType.OnlineUser);
            if (onlineUserItem == null)
            {
                // With no online-user item, the allowance defaults to one user; otherwise it takes
                // that item's Qty.
                loginInfo.OnlineUser = 1;
            }
            else
            {
                loginInfo.OnlineUser = onlineUserItem.Qty.ToLong();
            }
            loginInfo.LastUpdate = DateTime.Now;
        }
        /// <summary>
        /// Pairs a token with a label naming where it was found.
        /// </summary>
        private class TokenData
        {
            public string Token { get; set; }
            public string TokenSourceType { get; set; }
        }
    }
}
