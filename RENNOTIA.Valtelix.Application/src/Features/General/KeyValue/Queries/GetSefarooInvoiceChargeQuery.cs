/*
 * Request for invoice-charge settings from the current database, all of them or, when Key is set,
 * only that key's entries.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{
    public class GetSefarooInvoiceChargeQuery : IRequest<BaseCommandResponse<List<InvoiceChargeSettingDto>>>
    {
        public string Key { get; set; }
    }
}
