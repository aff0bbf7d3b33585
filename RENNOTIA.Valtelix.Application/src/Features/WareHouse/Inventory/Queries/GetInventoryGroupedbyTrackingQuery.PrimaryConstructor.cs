/*
 * Returns one product's inventory grouped by tracking for the current fiscal year, optionally
 * narrowed to a property code, unit and store.
 */
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Inventory.Queries;


public class GetInventoryGroupedbyTrackingQuery :
  IRequest<BaseCommandResponse<ResultSet<ProductInventoryGroupedbyTrackingDto>>>
{
  public string ProductId { get; set; }
  public string ProductTrackingState { get; set; }
  public long? UnitCode { get; set; }
  public long? StoreCode { get; set; }
}

internal sealed class GetInventoryGroupedbyTrackingQueryHandler(
  IUnitOfWorkContext unitOfWorkContext,
  ITokenHelper tokenHelper) : IRequestHandler<GetInventoryGroupedbyTrackingQuery,
    BaseCommandResponse<ResultSet<ProductInventoryGroupedbyTrackingDto>>>
{
  private readonly IUnitOfWorkContext cou = unitOfWorkContext;
  private readonly ITokenHelper cov = tokenHelper;

  public async Task<BaseCommandResponse<ResultSet<ProductInventoryGroupedbyTrackingDto>>>
    Handle(
      GetInventoryGroupedbyTrackingQuery request, CancellationToken cancellationToken)
  {
    var uow = cou.GetUnitOfWork();
    short fiscalYear = cov.LoginInfo.CurrentYear.ToShort();

    string productId = request.ProductId;
    long? productPropertyCode = null;

    // A ProductId such as "120-5" is split into product "120" and property code 5. Segments after
    // the second are ignored, and without a dash the property code stays null.
    if (productId.Contains('-'))
    {
      var strings = productId.Split('-');
      productId = strings[0];
      productPropertyCode = strings[1].ToLong();
    }

    // When the caller sends no unit, the product's main unit is looked up and written back into
    // the request, so the later .Value reads that unit.
    request.UnitCode ??= await uow.ProductRepository.GetMainUnitByIdAsync(productId);

    var loResult =
      await uow.WareHouseDocumentRepository.GetProductInventoryGroupedbyTrackingAsync(
        fiscalYear, productId, productPropertyCode,
        request.ProductTrackingState, request.UnitCode.Value,
        request.StoreCode);

    return new BaseCommandResponse<ResultSet<ProductInventoryGroupedbyTrackingDto>>
    {
      Data = loResult
    };
  }

}
