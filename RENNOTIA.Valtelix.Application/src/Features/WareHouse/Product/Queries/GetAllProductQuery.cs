/*
 * Answers a paged full product lookup. Every query field goes to the product repository: the
 * thumbnail flag, store and group codes, fields, selection criteria, and the filter, sort and page
 * number from FilterModel. The returned ProductDto rows get a default tracking state before being
 * wrapped in a BaseCommandResponse.
 */
using AutoMapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public class GetAllProductQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ProductDto>>>
{
    public bool LoadPicThumb { get; set; }
    public string Fields { get; set; }
    public long? StoreCode { get; set; }
    public long? GroupCode { get; set; }
    public string SelectionCriteria { get; set; }
}

internal sealed class GetAllProductQueryHandler : IRequestHandler<GetAllProductQuery, BaseCommandResponse<ResultSet<ProductDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllProductQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }


    public async Task<BaseCommandResponse<ResultSet<ProductDto>>> Handle(GetAllProductQuery request, CancellationToken cancellationToken)
    {
        // The repository takes positional arguments, so order matters here; the two nullable long
        // codes would still compile if swapped.
        var src = await _unitOfWorkContext.GetUnitOfWork().ProductRepository.GetAllAsync(request.LoadPicThumb, request.StoreCode, request.GroupCode,
            request.Filter, request.Sort, request.PageNo, request.Fields, request.SelectionCriteria);

        // An empty TrackingStates becomes "0", as in the lite query.
        foreach (var item in src.Result)
        {
            if (item.TrackingStates.IsEmpty())
                item.TrackingStates = "0";
        }

        return new BaseCommandResponse<ResultSet<ProductDto>> { Data = src };
    }
}
