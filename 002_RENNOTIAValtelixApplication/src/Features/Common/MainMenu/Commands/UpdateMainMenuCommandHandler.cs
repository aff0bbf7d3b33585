using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Common.MainMenu;

namespace RENNOTIA.Valtelix.Application.Features.Common.MainMenu.Commands
{
    /// <summary>
    /// Internal and sealed: code outside this assembly reaches it by sending UpdateMainMenuCommand
    /// through MediatR.
    /// </summary>
    internal sealed class UpdateMainMenuCommandHandler : IRequestHandler<UpdateMainMenuCommand, BaseCommandResponse<MenuItem>>
    {
        public UpdateMainMenuCommandHandler() { }
    }
}
