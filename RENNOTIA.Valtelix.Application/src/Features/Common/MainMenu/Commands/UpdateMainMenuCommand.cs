/*
 * MediatR request for updating a main-menu entry; it reuses MenuItemsDto's fields and is answered
 * with a MenuItem in a BaseCommandResponse.
 */
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Dtos.MainMenu;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Common.MainMenu.Commands
{
    public class UpdateMainMenuCommand : MenuItemsDto, IRequest<BaseCommandResponse<Domain.Entities.Common.MainMenu.MenuItem>>
    {
    }
}
