using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Commands;

public class DeleteUserCommand : IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
}
