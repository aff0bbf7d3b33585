/*
 * Fetches CodeNameRcModel entries from the injected service's GetUnitTaxListAsync. When
 * TeamTools.IsInternetConnected reports no connection, the handler returns an empty array and
 * never calls the service. Otherwise it fills in a default filter of "WHERE 1=1" and a default
 * sort of "Name" where these are empty. It then forwards Filter, Sort and PageNo and copies the
 * result into an array.
 */
using System.Linq;

using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Models;

using MediatR;

using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Queries;

public class GetTaxEquivalentListQuery : FilterModel
    , IRequest<CodeNameRcModel[]>
{
}

internal sealed class GetTaxEquivalentListQueryHandler : IRequestHandler<GetTaxEquivalentListQuery, CodeNameRcModel[]>
{
    #region Field And Ctor
    private readonly ITalrozaService _talrozaService;
    public GetTaxEquivalentListQueryHandler(ITalrozaService talrozaService)
    {
        _talrozaService = talrozaService;
    }
    #endregion

    public async Task<CodeNameRcModel[]> Handle(GetTaxEquivalentListQuery request, CancellationToken cancellationToken)
    {
        if (TeamTools.IsInternetConnected().Not())
        {
            return Array.Empty<CodeNameRcModel>();
        }

        // The defaults are written back onto the request object itself, so a caller that reuses
        // the query afterwards sees "WHERE 1=1" and "Name" in place of its empty values.
        if (request.Filter.IsEmpty())
        {
            request.Filter = "WHERE 1=1";
        }
        if (request.Sort.IsEmpty())
        {
            request.Sort = "Name";
        }
        var lst = await _talrozaService.GetUnitTaxListAsync(request.Filter, request.Sort, request.PageNo);
        return lst.ToArray();
    }
}
