/*
 * Defines the request for a filtered list of cost types, inheriting FilterModel's criteria and
 * answered with a ResultSet of CostTypeDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.CostType;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.CostType.Queries;

public class GetAllCostTypeQuery :  FilterModel, IRequest<BaseCommandResponse<ResultSet<CostTypeDto>>>
{
}
