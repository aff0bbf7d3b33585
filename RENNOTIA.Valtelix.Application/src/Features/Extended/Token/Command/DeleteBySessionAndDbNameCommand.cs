/*
 * Command naming a session and a database for deletion; DeleteAllUser is forwarded unchanged to
 * the repository delete.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;

public class DeleteBySessionAndDbNameCommand : IRequest<BaseCommandResponse<bool>>
{
    public string? SessionId { set; get; }
    public string? DBName { set; get; }
    public bool DeleteAllUser { set; get; }
}
