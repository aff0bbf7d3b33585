using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.User;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.User.Commands;

/// <summary>
/// Updates the user with the given code; an empty password keeps the stored one.
/// </summary>
public class UpdateUserCommand : UserParamDto, IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
}
