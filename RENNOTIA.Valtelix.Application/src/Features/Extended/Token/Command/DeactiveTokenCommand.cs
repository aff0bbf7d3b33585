/*
 * Command naming the session to deactivate by its id.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;

public class DeactiveTokenCommand : IRequest<BaseCommandResponse<bool>>
{
    public string? SessionId { set; get; }
}
