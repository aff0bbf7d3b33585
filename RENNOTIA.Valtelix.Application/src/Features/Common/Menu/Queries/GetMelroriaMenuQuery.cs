/*
 * Empty MediatR request with no parameters, answered with a BaseCommandResponse wrapping a
 * sequence of SystemMenuDto items.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Common.Menu;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common.Menu.Queries
{
    public class GetMelroriaMenuQuery : IRequest<BaseCommandResponse<IEnumerable<SystemMenuDto>>>
    {
    }
}
