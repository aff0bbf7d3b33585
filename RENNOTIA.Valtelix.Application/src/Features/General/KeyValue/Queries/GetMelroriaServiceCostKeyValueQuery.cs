/*
 * Parameterless MediatR request for the Melroria service-cost settings, answered with a
 * MelroriaServiceCostKeyValueDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{
    public class GetMelroriaServiceCostKeyValueQuery : IRequest<BaseCommandResponse<MelroriaServiceCostKeyValueDto>>
    {
    }
}
