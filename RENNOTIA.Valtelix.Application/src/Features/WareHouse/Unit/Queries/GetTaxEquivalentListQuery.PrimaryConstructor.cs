using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.Models;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Queries;

/// <summary>
/// Lists tax-equivalent units from ITalrozaService. Missing filter and sort values are filled with
/// defaults before the call, and the result is returned as an array.
/// </summary>
public class GetTaxEquivalentListQuery : FilterModel,
	IRequest<CodeNameRcModel[]>;

internal sealed class GetTaxEquivalentListQueryHandler(
	ITalrozaService talrozaService)
	: IRequestHandler<GetTaxEquivalentListQuery, CodeNameRcModel[]>
{
	public async Task<CodeNameRcModel[]> Handle(GetTaxEquivalentListQuery request,
		CancellationToken cancellationToken)
	{
		// "WHERE 1=1" is an always-true SQL condition, so an empty filter selects every row. The
		// request object itself is modified.
		if (request.Filter.IsEmpty())
			request.Filter = "WHERE 1=1";

		// With no sort given, results are ordered by Name.
		if (request.Sort.IsEmpty())
			request.Sort = "Name";

		var result =
			await talrozaService.GetUnitTaxListAsync(request.Filter, request.Sort, request.PageNo);
		return result.ToArray();
	}
}
