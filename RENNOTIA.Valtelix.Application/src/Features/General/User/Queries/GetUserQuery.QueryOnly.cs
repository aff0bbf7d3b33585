/*
 * MediatR query returning a BaseCommandResponse<UserDto>, carrying lookup fields, a database name
 * and a thumbnail flag.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.User;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Queries
{
    public class GetUserQuery : IRequest<BaseCommandResponse<UserDto>>
    {
        /// <summary>
        /// Nullable, so a query can be made without a user code.
        /// </summary>
        public int? Code { get; set; }
        public string Name { get; set; }
        public string MobileNo { get; set; }
        public bool LoadPicThumb { get; set; }
        public string DatabaseName { get; set; }
    }
}
