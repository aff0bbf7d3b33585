/*
 * Constructs the partial by-database Sefaroo invoice-charge query handler, which answers with a
 * list of InvoiceChargeSettingDto, by keeping the supplied unit-of-work context in a readonly
 * field.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using System.Text.Json;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries
{

    internal sealed partial class GetSefarooInvoiceChargeByDatabaseQueryHandler : IRequestHandler<GetSefarooInvoiceChargeByDatabaseQuery, BaseCommandResponse<List<InvoiceChargeSettingDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetSefarooInvoiceChargeByDatabaseQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
    }
}
