using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.User;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Commands;

/// <summary>
/// Creates a user from the user fields; the result is the new user's code. Code may be given to
/// create the user under that code, otherwise the next code is assigned. WebUserId links the user
/// to a web (portal) user.
/// </summary>
public class CreateUserCommand : UserParamDto, IRequest<BaseCommandResponse<int>>
{
    public int? Code { get; set; }
    public long? WebUserId { get; set; }
}
