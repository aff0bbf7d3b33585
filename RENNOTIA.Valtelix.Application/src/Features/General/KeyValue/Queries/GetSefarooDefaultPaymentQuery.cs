/*
 * Request for the default payment entries of one sale model, identified by SaleModelCode, answered
 * with a list.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{
    public class GetSefarooDefaultPaymentQuery : IRequest<BaseCommandResponse<List<SaleModelDefaultPaymentDto>>>
    {
        public long SaleModelCode { get; set; }
    }
}
