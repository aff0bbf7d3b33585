/*
 * Answers a paged product lookup in its lite form. The handler passes the group code plus the
 * filter, sort and page number inherited from FilterModel to the product repository and gets back
 * ProductLiteDto rows. It then gives each row a default tracking state and wraps the result set in
 * a BaseCommandResponse.
 */
using AutoMapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public class GetAllProductLiteQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ProductLiteDto>>>
{
    public bool LoadPicThumb { get; set; }
    public string Fields { get; set; }
    public long? StoreCode { get; set; }
    public long? GroupCode { get; set; }
    public string SelectionCriteria { get; set; }
}

internal sealed class GetAllProductLiteQueryHandler : IRequestHandler<GetAllProductLiteQuery, BaseCommandResponse<ResultSet<ProductLiteDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllProductLiteQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }


    public async Task<BaseCommandResponse<ResultSet<ProductLiteDto>>> Handle(GetAllProductLiteQuery request, CancellationToken cancellationToken)
    {
        var src = await _unitOfWorkContext.GetUnitOfWork().ProductRepository.GetAllLiteAsync(request.GroupCode, request.Filter, request.Sort, request.PageNo);

        // A row whose TrackingStates the Utils IsEmpty check reports as empty gets "0", so callers
        // always see a value there; rows that already have a value keep it.
        foreach (var item in src.Result)
        {
            if (item.TrackingStates.IsEmpty())
                item.TrackingStates = "0";
        }

        return new BaseCommandResponse<ResultSet<ProductLiteDto>> { Data = src };
    }
}
