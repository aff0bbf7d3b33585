/*
 * Defines the request to create a cost type, carrying the CostTypeParamDto fields and answered
 * with a response holding a long.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.CostType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.CostType.Commands;

public class CreateCostTypeCommand : CostTypeParamDto, IRequest<BaseCommandResponse<long>>
{
    
}
