/*
 * Requests the shipping cost settings as a MelroriaShippingCostKeyValueDto; it carries no
 * parameters.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

public class GetMelroriaShippingCostKeyValueQuery : IRequest<BaseCommandResponse<MelroriaShippingCostKeyValueDto>>
{
}
