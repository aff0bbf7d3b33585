/*
 * Adds a required x-user-token header to each documented operation whose action has no
 * NoAuthorized filter.
 */
using System.Linq;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Utils
{
    public class SwaggerHeaderFilter : IOperationFilter
    {
        public void Apply(OpenApiOperation operation, OperationFilterContext context)
        {
            // One NoAuthorized instance among the action's filters leaves the operation unchanged.
            if (!context.ApiDescription.ActionDescriptor.FilterDescriptors.Select(filterInfo => filterInfo.Filter).Any(filter => filter is NoAuthorized))
            {
                // Parameters may be null, so an empty list is created before adding.
                operation.Parameters ??= [];
                operation.Parameters.Add(new OpenApiParameter()
                {
                    Name = "x-user-token",
                    In = ParameterLocation.Header,
                    Description = "SessionId",
                    Required = true
                });
            }
        }
    }
}
