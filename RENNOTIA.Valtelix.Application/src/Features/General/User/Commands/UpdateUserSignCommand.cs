using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Commands
{
    public class UpdateUserSignCommand : IRequest<BaseCommandResponse<bool>>
    {
        public byte[] Sign { get; set; }
    }
}
