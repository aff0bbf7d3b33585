/*
 * MediatR command carrying a list of token strings, answered with a BaseCommandResponse wrapping a
 * bool.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Translation.Dictionary.Commands
{
    public class CreateTokenCommand : IRequest<BaseCommandResponse<bool>>
    {
        public List<string> Tokens { get; set; }
    }
}
