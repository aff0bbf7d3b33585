/*
 * Contract for types that register a hub route on an endpoint route builder.
 */
using Microsoft.AspNetCore.Routing;

namespace RENNOTIA.Shared.Common.Interfaces
{
    public interface IMapHubRoute
    {
        void MapHubRoute(IEndpointRouteBuilder endpoints);
    }
}
