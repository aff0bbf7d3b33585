/*
 * Lets an implementing type add its own routes to an ASP.NET Core endpoint route builder.
 */
using Microsoft.AspNetCore.Routing;

namespace RENNOTIA.Shared.Common.Interfaces
{
    public interface IMapHubRoute
    {
        void MapHubRoute(IEndpointRouteBuilder endpoints);
    }
}
