/*
 * Command carrying the DTO from which a new web session entity is built; Model must be set.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.WebSession;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;

public class CreateWebSessionCommand : IRequest<BaseCommandResponse<int>>
{
    public required CreateWebSessionDto Model { get; set; }
}
