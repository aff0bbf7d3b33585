/*
 * Lists warehouse receipt items from sale returns. When a Type is given, it also prices each item
 * by computing its prime cost.
 */
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ManualRial.Queries;


public class GetAllWareHouseInBySaleReturnQuery :
  FilterModel,
  IRequest<BaseCommandResponse<ResultSet<DocumentItemRialDto>>>
{
  public int? Type { get; set; }
}

internal sealed class GetAllWareHouseInBySaleReturnQueryHandler(
  IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetAllWareHouseInBySaleReturnQuery,
    BaseCommandResponse<ResultSet<DocumentItemRialDto>>>
{
  private readonly IUnitOfWorkContext con = unitOfWorkContext;

  public async Task<BaseCommandResponse<ResultSet<DocumentItemRialDto>>> Handle(
      GetAllWareHouseInBySaleReturnQuery request,
      CancellationToken cancellationToken)
  {
    var uow = con.GetUnitOfWork();
    var result = await uow
      .WareHouseDocumentRepository.GetInListBySaleReturnAsync();

    // Local dates are filled before the Type check, so both return paths carry them.
    foreach (var item in result.Result)
      item.DocumentDateLocal = item.DocumentDate.GetSystemDate();


    if (request.Type == null)
    {
      return new BaseCommandResponse<ResultSet<DocumentItemRialDto>>
      {
        Data = result
      };
    }


    // Makes one repository call per item, awaited in sequence. Price holds the per-unit value and
    // PrimeCost that value times Qty; for example, 250 with Qty 4 gives 1000.
    foreach (var item in result.Result)
    {
      var rial = await uow
        .WareHouseDocumentRepository.CalculatePrimeCostAsync(
          request.Type.Value, item.DocumentDate, item.ProductCode,
          item.UnitCode, item.PropertyCode);
      item.Price = rial;
      item.PrimeCost = rial * item.Qty;
    }

    return new BaseCommandResponse<ResultSet<DocumentItemRialDto>>
    {
      Data = result
    };
  }

}
