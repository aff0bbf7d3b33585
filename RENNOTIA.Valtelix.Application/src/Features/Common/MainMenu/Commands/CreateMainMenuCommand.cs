/*
 * MediatR request for creating a main-menu entry; it carries the MenuItemsDto fields and is
 * answered with a BaseCommandResponse holding a MenuItem.
 */
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Dtos.MainMenu;
using RENNOTIA.Valtelix.Domain.Entities.Common.MainMenu;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Common.MainMenu.Commands
{
    public class CreateMainMenuCommand : MenuItemsDto, IRequest<BaseCommandResponse<MenuItem>>
    {

    }
}
