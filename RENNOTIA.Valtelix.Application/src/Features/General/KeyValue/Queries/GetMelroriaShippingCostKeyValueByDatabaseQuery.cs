/*
 * Request for Melroria shipping-cost settings from the database named by DatabaseName; it is
 * answered with the same MelroriaServiceCostKeyValueDto type as the service-cost query.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{
    public class GetMelroriaShippingCostKeyValueByDatabaseQuery : IRequest<BaseCommandResponse<MelroriaServiceCostKeyValueDto>>
    {
        public string DatabaseName { get; set; }
    }
}
