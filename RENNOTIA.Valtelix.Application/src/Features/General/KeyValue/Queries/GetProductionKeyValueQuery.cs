/*
 * Parameterless MediatR request for production settings, answered with a ProductionKeyValueDto in
 * a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{
    public class GetProductionKeyValueQuery : IRequest<BaseCommandResponse<ProductionKeyValueDto>>
    {
    }
}
