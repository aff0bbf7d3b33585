/*
 * Fetches a single store by its code. The handler calls the store repository's GetAsync on the
 * current unit of work and places whatever it returns into the response Data. It adds no existence
 * check or message of its own.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Store.Queries;

public sealed class GetStoreQuery : IRequest<BaseCommandResponse<StoreDto>>
{
    public long Code { get; set; }
}


internal sealed class GetStoreQueryHandler : IRequestHandler<GetStoreQuery, BaseCommandResponse<StoreDto>>
{
  private readonly IUnitOfWorkContext unitOfWorkContext;

  public GetStoreQueryHandler(IUnitOfWorkContext unitOfWorkContext)
  {
    this.unitOfWorkContext = unitOfWorkContext;
  }
  public async Task<BaseCommandResponse<StoreDto>> Handle(GetStoreQuery request, CancellationToken cancellationToken)
  {
    var storeDtos = await unitOfWorkContext.GetUnitOfWork().StoreRepository.GetAsync(request.Code);

    return new BaseCommandResponse<StoreDto>() {Data = storeDtos};
  }
}
