using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Forecast;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Forecast.Queries;

/// <summary>
/// این Query برای نرمال سازی قیمت های پیش بینی هزینه بر اساس تعداد تولید نوشته شده است
/// </summary>
public class CalculateForecastCostQuery : IRequest<BaseCommandResponse<ResultSet<ForecastCostDto>>>
{
    /// <summary>
    /// Serial of the formula whose cost lines are read and scaled.
    /// </summary>
    public long FormulaSerial { get; set; }

    /// <summary>
    /// Production quantity; every cost amount is multiplied by it, so zero yields all-zero amounts.
    /// </summary>
    public decimal Qty { get; set; }
}

internal sealed class CalculateForecastCostQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<CalculateForecastCostQuery, BaseCommandResponse<ResultSet<ForecastCostDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<ForecastCostDto>>> Handle(CalculateForecastCostQuery request, CancellationToken cancellationToken)
    {
        // گرفتن رکورد هزینه از فرمول
        var costs = await unitOfWorkContext.GetUnitOfWork().FormulaRepository.GetAllCostAsync(request.FormulaSerial);

        // نرمال سازی مقادیر بر اساس تعداد تولید
        var result = new List<ForecastCostDto>();
        // Result is dereferenced without a check, so the repository must return a non-null list,
        // even when empty.
        foreach (var itm in costs.Result!)
        {
            result.Add(new ForecastCostDto
            {
                Amount = itm.Amount.ToDecimal() * request.Qty,
                CostTypeCode = itm.CostTypeCode,
                CostTypeName = itm.CostTypeName,
                Summary = itm.Summary,
            });
        }

        return new BaseCommandResponse<ResultSet<ForecastCostDto>>
        {
            Data = new ResultSet<ForecastCostDto>
            {
                Result = result,
                RecordCount = costs.RecordCount
            }
        };
    }
}
