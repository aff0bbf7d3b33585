/*
 * Returns a page of stores. The query adds optional credit and store-type filters to the shared
 * filter, sort and page fields. The handler passes all five values unchanged to the store
 * repository's GetAllAsync and wraps the returned result set in a response, applying no checks or
 * mapping of its own.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Enums;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Queries;

public class GetAllStoreQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<StoresDto>>>
{
    public bool? IsAllProductCredit { get; set; }
    public StoreType? StoreType { get; set; }

}


internal sealed class GetAllStoreQueryHandler : IRequestHandler<GetAllStoreQuery, BaseCommandResponse<ResultSet<StoresDto>>>
{
  private readonly IUnitOfWorkContext unitOfWorkContext;

  public GetAllStoreQueryHandler(IUnitOfWorkContext unitOfWorkContext)
  {
    this.unitOfWorkContext = unitOfWorkContext;
  }
  public async Task<BaseCommandResponse<ResultSet<StoresDto>>> Handle(GetAllStoreQuery request, CancellationToken cancellationToken)
  {
    var storeDtos = await unitOfWorkContext.GetUnitOfWork().StoreRepository.GetAllAsync(request.IsAllProductCredit,
      request.StoreType,
      request.Filter, request.Sort, request.PageNo);

    return new BaseCommandResponse<ResultSet<StoresDto>>() {Data = storeDtos};
  }
}
