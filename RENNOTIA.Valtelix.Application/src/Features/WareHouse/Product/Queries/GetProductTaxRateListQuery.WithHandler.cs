/*
 * Lists product tax rates page by page through an external service. Before the call, the handler
 * fills in a default filter and sort order wherever the request leaves them empty.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Models;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public sealed class GetProductTaxRateListQuery : FilterModel, IRequest<ProductTaxRateModel[]> { }

public sealed class GetProductTaxRateListQueryHandler(ITalrozaService talrozaService) : IRequestHandler<GetProductTaxRateListQuery, ProductTaxRateModel[]>
{
    private readonly ITalrozaService _talrozaService = talrozaService;

    public async Task<ProductTaxRateModel[]> Handle(GetProductTaxRateListQuery request, CancellationToken cancellationToken)
    {
        if (request.Filter.IsEmpty())
        {
            // This default matches every row, so an empty filter lists all tax rates instead of
            // sending an empty clause; an empty sort falls back to Id.
            request.Filter = "WHERE 1=1";
        }

        if (request.Sort.IsEmpty())
        {
            request.Sort = "Id";
        }

        var items = await _talrozaService.GetProductTaxListAsync(request.Filter!, request.Sort, request.PageNo);
        return [.. items];
    }
}
