using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Request;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Shared.Common.Utilities;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Production.Request.Queries;

/// <summary>
/// HasRemained and the product filters go to the repository together with paging, filter and sort
/// from FilterModel.
/// </summary>
public class GetAllRequestQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<RequestDto>>>
{
    public bool HasRemained { get; set; }

    public long? ProductCode { get; set; }

    public long? ProductPropertyCode { get; set; }
}

internal sealed class GetAllRequestQueryHandler : IRequestHandler<GetAllRequestQuery, BaseCommandResponse<ResultSet<RequestDto>>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;

    public GetAllRequestQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<RequestDto>>> Handle(GetAllRequestQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        var result = await unitOfWork.RequestRepository.GetAllAsync(request.HasRemained, request.ProductCode, request.ProductPropertyCode,
            request.Filter, request.Sort, request.PageNo);
        // Local display dates are filled after paging, only for the rows on the current page;
        // optional dates stay null when unset.
        foreach (var item in result.Result)
        {
            item.RegDateLocal = item.RegDate.GetSystemDate();
            item.TrackingDateLocal = item.TrackingDate?.GetSystemDate();
            item.RequiredDateLocal = item.RequiredDate?.GetSystemDate();
        }
        return new BaseCommandResponse<ResultSet<RequestDto>>
        {
            Data = result
        };
    }
}
