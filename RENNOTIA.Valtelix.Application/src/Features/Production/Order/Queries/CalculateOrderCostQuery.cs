/*
 * Totals the costs that a set of formulas incur for an order, grouped by cost type. The MediatR
 * handler fetches each formula's costs through the unit of work, scales them by that formula's
 * product quantity and folds them into one running list. The result is wrapped in a response
 * object.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Queries;

/// <summary>
/// The request takes one entry per formula, each with a formula serial and a product quantity.
/// </summary>
public class CalculateOrderCostQuery : IRequest<BaseCommandResponse<IEnumerable<OrderCostDto>>>
{
    public IEnumerable<CalculateOrderSupplyParamDto> Formulas { get; set; } = null!;
}

internal sealed class CalculateOrderCostQueryHandler : IRequestHandler<CalculateOrderCostQuery, BaseCommandResponse<IEnumerable<OrderCostDto>>>
{
    #region Constructor

    public CalculateOrderCostQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
    }

    #endregion Constructor

    #region Methods

    /// <summary>
    /// Example: formula A has cost type 5 at 10 with quantity 3, and formula B has cost type 5 at 2
    /// with quantity 4. The result is one type-5 entry of 30 + 8 = 38. Entries keep the order in
    /// which each cost type was first met. An empty Formulas gives an empty list, and a null
    /// Formulas throws when enumerated.
    /// </summary>
    public async Task<BaseCommandResponse<IEnumerable<OrderCostDto>>> Handle(CalculateOrderCostQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);

        var costList = new List<OrderCostDto>();

        foreach (var param in request.Formulas)
        {
            var formulaCosts = (await unitOfWork.FormulaRepository.GetAllCostAsync(param.FormulaSerial)).Result;
            foreach (var cost in formulaCosts)
            {
                // Each cost is scaled by the quantity of the formula that contributed it, before
                // being merged across formulas.
                var amount = cost.Amount.ToDecimal(-1) * param.ProductQty;
                // Matching on CostTypeCode keeps exactly one entry per cost type, so repeated
                // types across formulas are summed.
                if (costList.Any(x => x.CostTypeCode == cost.CostTypeCode))
                {
                    costList.Find(x => x.CostTypeCode == cost.CostTypeCode)!.Amount += amount;
                }
                else
                {
                    costList.Add(new OrderCostDto
                    {
                        Amount = amount,
                        CostTypeCode = cost.CostTypeCode
                    });
                }
            }
        }

        return new BaseCommandResponse<IEnumerable<OrderCostDto>>
        {
            Data = costList
        };
    }

    #endregion Methods

    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;

    #endregion Fields
}
