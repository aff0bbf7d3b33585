/*
 * MediatR request that carries login input (user name and password, or access key, plus database
 * name, device details, language and an optional web user id) and is answered with login info
 * wrapped in a BaseCommandResponse.
 */
using RENNOTIA.Valtelix.Application.Models;
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common.Login.Queries
{
    public class GenerateLoginInfoQuery : IRequest<BaseCommandResponse<Models.TGn_LoginInfo>>
    {
        public bool CheckByUserName { get; set; }
        public string? UserName { get; set; }
        public string? Password { get; set; }
        public string? AccessKey { get; set; }
        public string? DatabaseName { get; set; }
        public DeviceDetailsModel? Device { get; set; }
        public string? Lang { get; set; }

        public int? WebUserId { get; set; }

        /// <summary>
        /// Defaults to false unless the sender sets it.
        /// </summary>
        public bool GetDetails { get; set; } = false;
    }
}
