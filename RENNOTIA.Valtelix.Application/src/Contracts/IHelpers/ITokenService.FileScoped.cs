/*
 * Generates a token string from login info and validates a token, returning a SecurityToken.
 */
using RENNOTIA.Valtelix.Application.Models;
using Microsoft.IdentityModel.Tokens;

namespace RENNOTIA.Valtelix.Application.Contracts.IHelpers;

public interface ITokenService
{
    string GenerateToken(TGn_LoginInfo loginInfo);
    SecurityToken IsTokenValid(string token);
}
