/*
 * Lists warehouse receipt items based on purchase and prepares them for display in the base
 * currency.
 */
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ManualRial.Queries;


public class GetAllWareHoueInBaseOnPurchaseQuery :
  FilterModel,
  IRequest<BaseCommandResponse<ResultSet<DocumentItemRialDto>>>;

internal sealed class GetAllWareHoueInBaseOnPurchaseQueryHandler(
  IUnitOfWorkContext unitOfWorkContext,
  ITokenHelper tokenHelper) : IRequestHandler<GetAllWareHoueInBaseOnPurchaseQuery,
    BaseCommandResponse<ResultSet<DocumentItemRialDto>>>
{
  private readonly IUnitOfWorkContext col = unitOfWorkContext;
  private readonly ITokenHelper com = tokenHelper;

  public async Task<BaseCommandResponse<ResultSet<DocumentItemRialDto>>> Handle(
      GetAllWareHoueInBaseOnPurchaseQuery request,
      CancellationToken cancellationToken)
  {
    var resultUpdateSets = await col.GetUnitOfWork()
      .WareHouseDocumentRepository.GetInListBaseOnPurchaseAsync();

    // The decimal count comes from the logged-in user's login info.
    var baseDecimalCount = com.LoginInfo.BaseCurrencyDecimalCount;

    // Each item gets DocumentDateLocal filled from DocumentDate and a prime cost rounded to that
    // decimal count. For example, 1234.5678 with a count of 2 becomes 1234.57.
    foreach (var item in resultUpdateSets.Result)
    {
      item.DocumentDateLocal = item.DocumentDate.GetSystemDate();
      item.PrimeCost = Math.Round(item.PrimeCost, baseDecimalCount);
    }

    return new BaseCommandResponse<ResultSet<DocumentItemRialDto>>
    {
      Data = resultUpdateSets
    };
  }

}
