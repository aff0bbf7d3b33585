using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Commands
{
    public class UpdateUserPicThumbCommand : IRequest<BaseCommandResponse<bool>>
    {
        public byte[] PicThumb { get; set; }
    }
}
