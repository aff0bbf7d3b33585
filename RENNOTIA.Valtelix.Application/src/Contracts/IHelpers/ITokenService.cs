/*
 * Contract for issuing a token string from login details and validating one later.
 */
using RENNOTIA.Valtelix.Application.Models;
using Microsoft.IdentityModel.Tokens; 

namespace RENNOTIA.Valtelix.Application.Contracts.IHelpers
{
    public interface ITokenService
    {
        string GenerateToken(TGn_LoginInfo loginInfo);
        /// <summary>
        /// Returns a SecurityToken object rather than a true/false result.
        /// </summary>
        SecurityToken IsTokenValid(string token);
    }
}
