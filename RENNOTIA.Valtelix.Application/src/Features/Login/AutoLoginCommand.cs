/*
 * Declares a MediatR request with no fields whose answer is a TGn_LoginInfo wrapped in
 * BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Login;

public class AutoLoginCommand : IRequest<BaseCommandResponse<TGn_LoginInfo>>
{
}
