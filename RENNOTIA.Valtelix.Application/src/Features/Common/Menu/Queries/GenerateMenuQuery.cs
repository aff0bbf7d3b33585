/*
 * Request carrying menu items and an IsMobile flag, answered with a response wrapping a string.
 */
using RENNOTIA.Valtelix.Application.DTOs.Common.Menu;
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common.Menu.Queries;

public class GenerateMenuQuery : IRequest<BaseCommandResponse<string>>
{
    public IEnumerable<SystemMenuDto> Menus { get; set; }
    public bool IsMobile { get; set; }
}
