using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

internal sealed class GetProductLiteQueryHandler(
  IUnitOfWorkContext unitOfWorkContext
  ) : IRequestHandler<GetProductLiteQuery, BaseCommandResponse<ProductLiteDto>>
{
  private readonly IUnitOfWorkContext cmx = unitOfWorkContext;

  public async Task<BaseCommandResponse<ProductLiteDto>> Handle(
      GetProductLiteQuery request,
      CancellationToken cancellationToken)
  {
    // The repository result is wrapped as is, so a missing product comes back as null Data rather
    // than an error.
    var result = await cmx.GetUnitOfWork()
      .ProductRepository.GetLiteAsync(
        request.Code,
        request.PropertyCode);

    return new BaseCommandResponse<ProductLiteDto>
    {
      Data = result
    };
  }

}
