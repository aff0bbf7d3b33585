/*
 * Totals the waste quantities of several formulas for an order. Each formula's waste lines are
 * scaled by the requested product quantity and merged by product code into one list, which is
 * returned whole with no paging and no inventory lookup.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Queries;

public class CalculateOrderWasteQuery : IRequest<BaseCommandResponse<IEnumerable<OrderWasteDto>>>
{
    /// <summary>
    /// Reuses the supply parameter shape: each entry gives a FormulaSerial and the ProductQty that
    /// scales that formula's waste lines.
    /// </summary>
    public IEnumerable<CalculateOrderSupplyParamDto> Formulas { get; set; }
}

internal sealed class CalculateOrderWasteQueryHandler : IRequestHandler<CalculateOrderWasteQuery, BaseCommandResponse<IEnumerable<OrderWasteDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    public CalculateOrderWasteQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<IEnumerable<OrderWasteDto>>> Handle(CalculateOrderWasteQuery request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        short fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
        var orderWastes = new List<OrderWasteDto>();
        foreach (var param in request.Formulas)
        {
            // Each formula's waste lines are fetched one at a time, in the order Formulas lists
            // them.
            var formulaWaste = await unitOfWork.FormulaRepository.GetAllWasteAsync(param.FormulaSerial);
            foreach (var waste in formulaWaste.Result)
            {
                // Example: waste of 0.2 per unit at ProductQty 50 gives needQty 10; a later line
                // for the same product code needing 5 raises that row's Qty to 15.
                var needQty = waste.Qty * param.ProductQty;
                // Matching uses only ProductCode, so a merged row keeps the property code, unit
                // and store of its first line.
                if (orderWastes.Any(x => x.ProductCode == waste.ProductCode))
                    orderWastes.Find(x => x.ProductCode == waste.ProductCode)!.Qty += needQty;
                else
                    orderWastes.Add(new OrderWasteDto
                    {
                        ProductName = waste.ProductName,
                        ProductCode = waste.ProductCode,
                        ProductPropertyCode = waste.ProductPropertyCode,
                        UnitCode = waste.UnitCode,
                        UnitName = waste.UnitName,
                        Qty = needQty,
                        StoreCode = waste.StoreCode
                    });
            }
        }
        // An empty Formulas returns an empty list. Rows keep first-seen order.
        return new BaseCommandResponse<IEnumerable<OrderWasteDto>>() { Data = orderWastes };
    }
}
