/*
 * Returns a page of store items for a selection list. The query extends the shared paging
 * parameters with optional credit and product filters. The handler forwards IsAllProductCredit,
 * ProductCode, Search, SelectedCode and PageNo to the store repository's GetItemsAsync. It wraps
 * the resulting set in a response without further processing.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Queries;

public class GetStoreItemsQuery : PagingComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<StoreItemDto>>>
{
    public bool? IsAllProductCredit { get; set; }
    public long? ProductCode { get; set; }
}


internal sealed class GetStoreItemsQueryHandler : IRequestHandler<GetStoreItemsQuery, BaseCommandResponse<ResultSet<StoreItemDto>>>
{
  private readonly IUnitOfWorkContext unitOfWorkContext;

  public GetStoreItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
  {
    this.unitOfWorkContext = unitOfWorkContext;
  }
  public async Task<BaseCommandResponse<ResultSet<StoreItemDto>>> Handle(GetStoreItemsQuery request, CancellationToken cancellationToken)
  {
    var storeDtos = await unitOfWorkContext.GetUnitOfWork().StoreRepository.GetItemsAsync(request.IsAllProductCredit, request.ProductCode ,request.Search,request.SelectedCode, request.PageNo);

    return new BaseCommandResponse<ResultSet<StoreItemDto>>() {Data = storeDtos};
  }
}
