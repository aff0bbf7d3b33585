/*
 * Multi-session delete command; the SessionId list starts empty, so it is not null unless a caller
 * sets it so.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;

public class DeleteBySessionsAndDbNameCommand : IRequest<BaseCommandResponse<bool>>
{
    public List<string> SessionId { set; get; } = new List<string>();
    public string? DBName { set; get; }
    public bool DeleteAllUser { set; get; }

}
