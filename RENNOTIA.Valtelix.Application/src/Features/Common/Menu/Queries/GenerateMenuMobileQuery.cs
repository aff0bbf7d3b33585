/*
 * Mobile menu request. Menus is internal, so code outside this assembly cannot set it, and
 * IsMobile defaults to true.
 */
using RENNOTIA.Valtelix.Application.DTOs.Common.Menu;
using RENNOTIA.Valtelix.Application.Responses;

using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Common.Menu.Queries;

public class GenerateMenuMobileQuery : IRequest<BaseCommandResponse<List<SystemMenuMobileDto>>>
{
    internal IEnumerable<SystemMenuDto> Menus    { get; set; } = [];
    public   bool                       IsMobile { get; set; } = true;
}
