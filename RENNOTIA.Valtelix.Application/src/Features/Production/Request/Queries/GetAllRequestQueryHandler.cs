/*
 * Fetches one page of production requests and sets a local-calendar copy of each date before
 * returning the page. The repository applies the remaining-quantity flag, the product and property
 * codes, the filter, the sort and the page number. The loop then fills RegDateLocal,
 * TrackingDateLocal and RequiredDateLocal on every returned row.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Request;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;



namespace RENNOTIA.Valtelix.Application.Features.Production.Request.Queries;

internal sealed partial class GetAllRequestQueryHandler : IRequestHandler<GetAllRequestQuery, BaseCommandResponse<ResultSet<RequestDto>>>
{

    public async Task<BaseCommandResponse<ResultSet<RequestDto>>> Handle(GetAllRequestQuery request, CancellationToken cancellationToken)
    {


            // All query arguments are passed through unchanged; filtering, sorting and paging
            // happen inside the repository.
            var result = await unitOfWorkContext.GetUnitOfWork().RequestRepository.GetAllAsync(request.HasRemained, request.ProductCode, request.ProductPropertyCode, request.Filter, request.Sort, request.PageNo);
            foreach (var item in result.Result)
            {
                // RegDate is converted without a null check, while the other two dates are
                // optional.
                item.RegDateLocal = item.RegDate.GetSystemDate();
                // The null-conditional call leaves the local value null when the row has no
                // tracking date; the same holds for the required date on the next line.
                item.TrackingDateLocal = item.TrackingDate?.GetSystemDate();
                item.RequiredDateLocal = item.RequiredDate?.GetSystemDate();
            }

            return new BaseCommandResponse<ResultSet<RequestDto>>() { Data = result };
        
    }
}
