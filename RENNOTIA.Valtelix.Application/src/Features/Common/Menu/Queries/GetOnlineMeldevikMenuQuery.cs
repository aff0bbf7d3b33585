/*
 * Declares a menu query that carries no data and expects a response wrapping a list of menu items.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Common.Menu;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common.Menu.Queries
{
    public class GetOnlineMeldevikMenuQuery : IRequest<BaseCommandResponse<IEnumerable<SystemMenuDto>>>
    {
    }

}
