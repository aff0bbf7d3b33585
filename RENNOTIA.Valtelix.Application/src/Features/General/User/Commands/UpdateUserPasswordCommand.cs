using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Commands
{
    public class UpdateUserPasswordCommand : IRequest<BaseCommandResponse<bool>>
    {
        public string NewPassword { get; set; }
        public string RepeatNewPassword { get; set; }
        public string CurrentPassword { get; set; }
        public int Code { get; set; }
        public string DatabaseName { get; set; }
    }
}
