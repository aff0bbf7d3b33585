/*
 * Paged, filtered sale-info request; its Filter, Sort and PageNo come from FilterModel and reach
 * the repository unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Dashboard;

namespace RENNOTIA.Valtelix.Application.Features.Dashboard;
public sealed class GetSaleInfoQuery : FilterModel,IRequest<BaseCommandResponse<ResultSet<SaleInfoDto>>>
{

}
