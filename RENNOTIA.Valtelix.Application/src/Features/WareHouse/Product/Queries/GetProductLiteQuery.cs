/*
 * Fetches the lite view of one product by code, optionally for a property code, and wraps it
 * unchanged in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public class GetProductLiteQuery :
  IRequest<BaseCommandResponse<ProductLiteDto>>
{
  public long Code { get; set; }
  /// <summary>
  /// Passed to the repository as is, null included.
  /// </summary>
  public long? PropertyCode { get; set; }
}

internal sealed class GetProductLiteQueryHandler(
  IUnitOfWorkContext unitOfWorkContext
  ) : IRequestHandler<GetProductLiteQuery, BaseCommandResponse<ProductLiteDto>>
{
  private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

  public async Task<BaseCommandResponse<ProductLiteDto>> Handle(
      GetProductLiteQuery request,
      CancellationToken cancellationToken)
  {
    // The result is not checked, so whatever the repository returns, null included, becomes Data.
    var result = await _unitOfWorkContext.GetUnitOfWork()
      .ProductRepository.GetLiteAsync(
        request.Code,
        request.PropertyCode);

    return new BaseCommandResponse<ProductLiteDto>
    {
      Data = result
    };
  }

}
