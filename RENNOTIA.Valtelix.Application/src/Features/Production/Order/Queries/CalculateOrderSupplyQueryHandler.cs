/*
 * Works out the materials several formulas need for an order. Each requested formula's supply
 * lines are scaled by its requested product quantity, then merged by product code into a single
 * list. Current store inventory is read, for the fiscal year in the login token, once per distinct
 * product code when that code first appears. The deficit is recomputed after every merge as the
 * part of the total need that this inventory does not cover.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Queries;

internal sealed class CalculateOrderSupplyQueryHandler : IRequestHandler<CalculateOrderSupplyQuery, BaseCommandResponse<IEnumerable<OrderSupplyDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    public CalculateOrderSupplyQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<IEnumerable<OrderSupplyDto>>> Handle(CalculateOrderSupplyQuery request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The fiscal year is read once and used for every inventory lookup in the loops below.
        short fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
        var orderSupplies = new List<OrderSupplyDto>();
        foreach (var param in request.Formulas)
        {
            var formulaSupply = await unitOfWork.FormulaRepository.GetAllSupplyAsync(param.FormulaSerial);
            foreach (var supply in formulaSupply.Result)
            {
                // Example: a supply line of 2.5 per unit with ProductQty 4 gives needQty 10.
                var needQty = supply.Qty * param.ProductQty;
                // Lines are merged by ProductCode alone, so the first line seen fixes the property
                // code, unit and store of the merged row.
                if (orderSupplies.Any(x => x.ProductCode == supply.ProductCode))
                {
                    var item = orderSupplies.Find(x => x.ProductCode == supply.ProductCode)!;
                    item.Qty += needQty;
                    // Inventory is not re-read on a merge. Example: with inventory 8, a first need
                    // of 5 gives deficit 0; a second need of 6 makes Qty 11 and deficit 11 - 8 =
                    // 3.
                    item.DeficitQty = item.InventoryQty >= item.Qty ? 0 : item.Qty - item.InventoryQty;
                }
                else
                {
                    // Reached only on a product code's first appearance, using that line's
                    // property code and store.
                    var inventory = await unitOfWork.ProductRepository.GetCurrentInventoryInStoreAsync(supply.ProductCode, supply.ProductPropertyCode, supply.StoreCode, fiscalYear);
                    orderSupplies.Add(new OrderSupplyDto
                    {
                        ProductName = supply.ProductName,
                        ProductCode = supply.ProductCode,
                        ProductPropertyCode = supply.ProductPropertyCode,
                        UnitCode = supply.UnitCode,
                        UnitName = supply.UnitName,
                        Qty = needQty,
                        InventoryQty = inventory,
                        DeficitQty = inventory >= needQty ? 0 : needQty - inventory,
                        StoreCode = supply.StoreCode
                    });
                }
            }
        }
        // An empty Formulas yields an empty list. Rows keep the order in which each product code
        // first appeared.
        return new BaseCommandResponse<IEnumerable<OrderSupplyDto>>() { Data = orderSupplies };
    }
}
