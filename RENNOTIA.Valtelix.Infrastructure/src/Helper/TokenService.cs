/*
 * Issues and checks HMAC-SHA256 signed JWTs, using a signing key read from the
 * "Configuration:JwtSigningKey" setting. GenerateToken puts the user's code and name into claims,
 * sets a 60-minute UTC expiry and returns the compact token string. IsTokenValid checks such a
 * string against the same key setting and returns the parsed token, or null if the check fails.
 * Both methods read the key on every call, so tokens stay verifiable only while that setting keeps
 * the same text.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.Tokens;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Models;
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Text;

namespace RENNOTIA.Valtelix.Infrastructure.Helper
{
    internal class TokenService(IConfiguration configuration) : ITokenService
    {
        public string GenerateToken(TGn_LoginInfo loginInfo)
        {
            JwtSecurityTokenHandler handler = new JwtSecurityTokenHandler();
            // If the setting is missing, GetBytes throws here, before any token is built.
            var key = Encoding.ASCII.GetBytes(configuration["Configuration:JwtSigningKey"]);
            SecurityTokenDescriptor descriptor = new SecurityTokenDescriptor
            {
                // Creation of the claims
                Subject = new ClaimsIdentity(new[]
                {
                    new Claim("UserCode", loginInfo.UserCode.ToString()),
                    new Claim("UserName", loginInfo.UserName)
                }),

                // Expiration
                Expires = DateTime.UtcNow.AddMinutes(60),

                // Signin Credentials and Security Algorithm
                SigningCredentials = new SigningCredentials(new SymmetricSecurityKey(key), SecurityAlgorithms.HmacSha256Signature)
            };
            // Generate a new token
            SecurityToken token = handler.CreateToken(descriptor);

            // Serialize the Token
            return handler.WriteToken(token);
        }

        public SecurityToken? IsTokenValid(string token)
        {
            // This read is outside the try, so a missing key throws to the caller instead of
            // returning null.
            byte[] key = System.Text.Encoding.UTF8.GetBytes(configuration["Configuration:JwtSigningKey"]);

            var tokenHandler = new JwtSecurityTokenHandler();

            try
            {
                // Issuer and audience are not checked, so any token signed with this key passes
                // those steps; lifetime checking keeps the library defaults.
                tokenHandler.ValidateToken(token, new TokenValidationParameters
                {
                    ValidateIssuerSigningKey = true,
                    ValidateIssuer = false,
                    ValidateAudience = false,
                    IssuerSigningKey = new SymmetricSecurityKey(key)
                }, out var validatedToken);

                // Check if the validated token is a JwtSecurityToken and has the HS256 algorithm
                var jwtSecurityToken = validatedToken as JwtSecurityToken;
                // Rejects tokens whose header names another algorithm, even after the signature
                // has already verified.
                if (jwtSecurityToken == null || !jwtSecurityToken.Header.Alg.Equals("HS256", StringComparison.InvariantCultureIgnoreCase))
                {
                    return null;
                }

                return validatedToken;
            }
            catch
            {
                // Every validation failure, such as a bad signature, an expired token or malformed
                // text, comes back as null, and the cause is dropped.
                return null;
            }
        }
    }
}
