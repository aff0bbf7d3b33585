/*
 * Command carrying a list of login-info records for one bulk session update.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Extended.Token.Command;

public class BulkUpdateTokenCommand : IRequest<BaseCommandResponse<bool>>
{
    public List<TGn_LoginInfo> Model { get; set; }
}
