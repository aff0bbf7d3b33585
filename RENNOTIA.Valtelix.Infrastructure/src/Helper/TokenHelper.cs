/*
 * Reads and writes the current user's login info as JSON in the X-User-Token request header.
 * ChangeToken overwrites that header, so later LoginInfo reads in the same request see the new
 * value.
 */
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Models;
using System.Text.Json;
using Utils;

namespace RENNOTIA.Valtelix.Infrastructure.Helper
{
    internal class TokenHelper : ITokenHelper
    {
        private readonly IHttpContextAccessor context;

        public TokenHelper(IHttpContextAccessor httpContextAccessor)
        {
            this.context = httpContextAccessor;
        }

        public TGn_LoginInfo? LoginInfo
        {
            get
            {
                var jsonCookie = this.context.HttpContext?.Request.Headers["X-User-Token"].ToStringEmpty();

                // Only values that begin with "{" are parsed. Anything else yields null, but
                // malformed JSON that starts with "{" makes the deserializer throw.
                if (jsonCookie.IsNotEmpty() && jsonCookie!.StartsWith("{"))
                {
                    return JsonSerializer.Deserialize<TGn_LoginInfo>(jsonCookie!);
                }

                return null;
            }
        }

        public void ChangeToken(object loginInfo)
        {
            // This needs an active HttpContext, and the null-forgiving access throws without one.
            this.context.HttpContext!.Request.Headers["X-User-Token"] = JsonSerializer.Serialize(loginInfo);
        }
    }
}
