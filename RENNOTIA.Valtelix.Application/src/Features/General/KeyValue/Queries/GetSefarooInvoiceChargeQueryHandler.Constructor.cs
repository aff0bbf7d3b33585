/*
 * Constructor part of the partial handler for GetSefarooInvoiceChargeQuery, which answers with a
 * list of invoice charge settings. It keeps the injected unit-of-work context in a get-only
 * property that is assigned once here and cannot be changed afterwards.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using System.Text.Json;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{
    internal sealed partial class GetSefarooInvoiceChargeQueryHandler : IRequestHandler<GetSefarooInvoiceChargeQuery, BaseCommandResponse<List<InvoiceChargeSettingDto>>>
    {
        IUnitOfWorkContext _unitOfWorkContext { get; }
        public GetSefarooInvoiceChargeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
    }
}
