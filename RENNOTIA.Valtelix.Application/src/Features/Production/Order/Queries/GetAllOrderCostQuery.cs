using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Queries;

#region
/// <summary>
/// پرس و جو بازیابی هزینه های کارت تولید
/// </summary>
public class GetAllOrderCostQuery
    : FilterModel
    , IRequest<BaseCommandResponse<ResultSet<OrderCostDto>>>
{
    /// <summary>
    /// Serial of the order whose costs are listed; filtering and paging come from the base model.
    /// </summary>
    public long OrderSerial { get; set; }
}
#endregion
