/*
 * Parameterless MediatR request asking for the e-shop key-value settings, answered with an
 * EshopKeyValueDto in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{
    public class GetEshopKeyValueQuery : IRequest<BaseCommandResponse<EshopKeyValueDto>>
    {
    }
}
