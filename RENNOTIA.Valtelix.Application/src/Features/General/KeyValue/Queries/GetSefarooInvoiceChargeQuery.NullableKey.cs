/*
 * Defines a MediatR query that returns a list of invoice charge settings and carries a nullable
 * Key.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{
    public class GetSefarooInvoiceChargeQuery : IRequest<BaseCommandResponse<List<InvoiceChargeSettingDto>>>
    {
        public string? Key { get; set; }

    }

}
