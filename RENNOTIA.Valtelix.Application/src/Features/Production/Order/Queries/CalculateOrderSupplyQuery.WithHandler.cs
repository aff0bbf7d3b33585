using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Queries;

#region
/// <summary>
/// پرس و جو محاسبه لیست مواد مصرفی مورد نیاز برای کارت تولید
/// </summary>
public class CalculateOrderSupplyQuery
    : IRequest<BaseCommandResponse<IEnumerable<OrderSupplyDto>>>
{
    public IEnumerable<CalculateOrderSupplyParamDto> Formulas { get; set; }
}
#endregion

#region
/// <summary>
/// واکشی اطلاعات محاسبه لیست مواد مصرفی مورد نیاز برای کارت تولید
/// </summary>
internal sealed class CalculateOrderSupplyQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
: IRequestHandler<CalculateOrderSupplyQuery, BaseCommandResponse<IEnumerable<OrderSupplyDto>>>
{
    /// <summary>
    /// Combines the supply formulas of each requested product into one list per product code,
    /// adding up required quantities and comparing them with stock.
    /// </summary>
    public async Task<BaseCommandResponse<IEnumerable<OrderSupplyDto>>> Handle(CalculateOrderSupplyQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        var fiscalYear = tokenHelper.LoginInfo.CurrentYear.ToShort();
        var supplies = new List<OrderSupplyDto>();
        // A null Formulas list throws here; an empty one returns an empty list.
        foreach (var item in request.Formulas)
        {
            // واکشی فرمول های مورد نیاز
            var formulas = (await unitOfWork.FormulaRepository.GetAllSupplyAsync(item.FormulaSerial)).Result;
            foreach (var supply in formulas)
            {
                // محاسبه مقدار مورد نیاز
                var qtyNeed = supply.Qty * item.ProductQty;
                // بررسی اینکه آیا قبلا این کالا در لیست وجود دارد
                if (supplies.Any(x => x.ProductCode == supply.ProductCode))
                {
                    // Merging is by product code only; the property and store codes of the first
                    // entry are kept, and stock is not fetched again.
                    var orderSupply = supplies.Find(x => x.ProductCode == supply.ProductCode);
                    // جمع مقدار جدید
                    orderSupply.Qty += qtyNeed;
                    // محاسبه کمبود مواد مصرفی
                    orderSupply.DeficitQty =
                        orderSupply.InventoryQty >= orderSupply.Qty ?
                        0 : orderSupply.Qty - orderSupply.InventoryQty;
                }
                else
                {
                    // دریافت موجودی فعلی مواد مصرفی
                    var inventoryQty = await unitOfWork.ProductRepository
                        .GetCurrentInventoryInStoreAsync(supply.ProductCode, supply.ProductPropertyCode,
                        supply.StoreCode, fiscalYear);

                    supplies.Add(new OrderSupplyDto
                    {
                        ProductName = supply.ProductName,
                        ProductCode = supply.ProductCode,
                        ProductPropertyCode = supply.ProductPropertyCode,
                        UnitCode = supply.UnitCode,
                        UnitName = supply.UnitName,
                        Qty = qtyNeed,                      // مقدار مورد نیاز بر اساس تعداد محصول تولیدی
                        InventoryQty = inventoryQty,        // موجودی فعلی در انبار
                        DeficitQty = inventoryQty >= qtyNeed ? // محاسبه کمبود مواد مصرفی
                        0 : qtyNeed - inventoryQty,
                        StoreCode = supply.StoreCode
                    });
                }
            }
        }

        return new BaseCommandResponse<IEnumerable<OrderSupplyDto>>
        {
            Data = supplies
        };
    }
}
#endregion
