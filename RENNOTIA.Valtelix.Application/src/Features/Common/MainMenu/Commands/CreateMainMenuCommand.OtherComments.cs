/*
 * A MediatR request that carries a menu item's fields, inherited from MenuItemsDto, and expects a
 * BaseCommandResponse wrapping a MenuItem; it declares no members of its own.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Common.MainMenu;
using RENNOTIA.Valtelix.Domain.Dtos.MainMenu;

namespace RENNOTIA.Valtelix.Application.Features.Common.MainMenu.Commands
{
    public class CreateMainMenuCommand : MenuItemsDto, IRequest<BaseCommandResponse<MenuItem>>
    {
    }

}
