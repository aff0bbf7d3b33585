/*
 * Command carrying the full login info to store against its session; LoginInfo must be set.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;

public class UpdateWebSessionCommand : IRequest<BaseCommandResponse<bool>>
{
    public required TGn_LoginInfo LoginInfo { get; set; }
}
