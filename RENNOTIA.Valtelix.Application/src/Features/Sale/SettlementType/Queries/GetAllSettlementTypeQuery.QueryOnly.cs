/*
 * MediatR request that inherits filter fields from FilterModel and asks for a result set of
 * settlement type DTOs.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SettlementType;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SettlementType.Queries;

public class GetAllSettlementTypeQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<SettlementTypeDto>>>
{
}
