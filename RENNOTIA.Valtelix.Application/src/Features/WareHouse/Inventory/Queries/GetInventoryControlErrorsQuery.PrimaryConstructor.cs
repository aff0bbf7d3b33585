/*
 * Checks a set of warehouse documents, given by serial, for negative product balances that would
 * exist before each document, and returns readable error messages. Headers are loaded for the
 * current fiscal year. Each document that passes the state check is then queried in turn, one
 * repository call per document. Data is a list that stays empty when no balance comes back.
 */
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Inventory.Queries;


public class GetInventoryControlErrorsQuery :
  IRequest<BaseCommandResponse<IEnumerable<string>>>
{
  public IEnumerable<long> Serials { get; set; }
}

internal sealed class GetInventoryControlErrorsQueryHandler(
  IUnitOfWorkContext unitOfWorkContext,
  ITokenHelper tokenHelper,
  ITranslate translate) : IRequestHandler<GetInventoryControlErrorsQuery,
    BaseCommandResponse<IEnumerable<string>>>
{
  private readonly IUnitOfWorkContext cor = unitOfWorkContext;
  private readonly ITokenHelper cos = tokenHelper;
  private readonly ITranslate cot = translate;

  public async Task<BaseCommandResponse<IEnumerable<string>>> Handle(
      GetInventoryControlErrorsQuery request,
      CancellationToken cancellationToken)
  {
    var uow = cor.GetUnitOfWork();

    short fiscalYear = cos.LoginInfo.CurrentYear.ToShort();
    var result = await uow.BaseFactorRepository.GetHeaderAsync(request.Serials, fiscalYear);

    var errors = new List<string>();

    foreach (var factor in result)
    {
      // Documents with StateInOut above zero are not checked; zero or negative values go on to the
      // balance query.
      if (factor.StateInOut > 0) continue;

      var productInventoryInvalids =
        await uow.WareHouseDocumentRepository.GetNegativeProductInventoryBeforeFactorAsync(
          fiscalYear, factor.Serial, factor.Date.GetPersianDate(), factor.Time);

      // A null result counts as no errors. Each negative balance yields one message, whose seven
      // placeholders are filled in order with document number, type name, product name, store
      // name, amount, serial and date.
      if (productInventoryInvalids != null)
        foreach (var productInventory in productInventoryInvalids)
          errors.Add(
            string.Format(
              cot.GetValue("عدم امکان تائید سند شماره {0} نوع سند: {1}. مانده منفی برای کالای {2} در انبار {3} به میزان {4} سریال سند {5} تاریخ سند {6}"),
              factor.Number,
              factor.DocumentTypeName,
              productInventory.Name,
              productInventory.StoreName,
              productInventory.InventoryAmount,
              factor.Serial,
              factor.Date.GetSystemDate()));
    }

    return new BaseCommandResponse<IEnumerable<string>>
    {
      Data = errors
    };
  }
}
