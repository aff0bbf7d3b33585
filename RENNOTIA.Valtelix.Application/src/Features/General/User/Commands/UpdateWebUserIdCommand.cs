using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Commands
{
    public class UpdateWebUserIdCommand : IRequest<BaseCommandResponse<bool>>
    {
        public int Code { get; set; }
        public long WebUserId { get; set; }
        public string DatabaseName { get; set; }
    }
}
