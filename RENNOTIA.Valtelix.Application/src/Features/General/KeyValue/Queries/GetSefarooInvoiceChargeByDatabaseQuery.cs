/*
 * Request for invoice-charge settings, optionally limited to one Key, read from the database named
 * by DatabaseName when one is given.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{
    public class GetSefarooInvoiceChargeByDatabaseQuery : IRequest<BaseCommandResponse<List<InvoiceChargeSettingDto>>>
    {
        public string Key { get; set; }
        public string DatabaseName { get; set; }
    }
}
