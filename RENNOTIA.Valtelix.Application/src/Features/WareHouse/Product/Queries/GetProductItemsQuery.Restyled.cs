/*
 * Serves paged combo-box product items. The query inherits search, selected code and page number
 * from PagingComboItemParamDto. It adds optional code, id, group and store narrowing, and the
 * handler forwards all of them in a single repository call.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public class GetProductItemsQuery : PagingComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<ProductItemDto>>>
{
    public long? Code { get; set; }
    public string? Id { get; set; }
    public long? GroupCode { get; set; }
    public long? StoreCode { get; set; }
}

internal sealed class GetProductItemsQueryHandler : IRequestHandler<GetProductItemsQuery, BaseCommandResponse<ResultSet<ProductItemDto>>>
{
    IUnitOfWorkContext _unitOfWorkContext;
    public GetProductItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext) =>
    _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<ResultSet<ProductItemDto>>> Handle(GetProductItemsQuery request, CancellationToken cancellationToken)
    {
        // Arguments are positional: Code, GroupCode, StoreCode, Search, SelectedCode, PageNo, then
        // Id last. Reordering the request fields here changes which filter each value feeds.
        var result = await _unitOfWorkContext.GetUnitOfWork().ProductRepository.GetItemsAsync(request.Code, request.GroupCode,request.StoreCode,request.Search, request.SelectedCode, request.PageNo, request.Id);
        return new()
        {
            Data = result
        };
    }
}
