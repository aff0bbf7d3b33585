/*
 * Returns summary information for the given invoices that are still in the Pending send state. The
 * handler passes only the request's serials and the Pending state to the invoice repository, then
 * wraps the summary it gets back, setting nothing but Data.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Enums.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;
#region Request
public class GetPendingInvoiceInfoQuery : IRequest<BaseCommandResponse<TaxPayersInvoicesSummaryDto>>
{
    public IEnumerable<long> Serials { get; set; }
}
#endregion

#region Handler
internal sealed class GetPendingInvoiceInfoQueryHandler : IRequestHandler<GetPendingInvoiceInfoQuery, BaseCommandResponse<TaxPayersInvoicesSummaryDto>>
{
    #region Private Fields
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    #endregion

    #region Ctor
    public GetPendingInvoiceInfoQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    #endregion

    public async Task<BaseCommandResponse<TaxPayersInvoicesSummaryDto>> Handle(GetPendingInvoiceInfoQuery request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Unlike the sent and unsent summaries, this call passes no fiscal year or date cutoff, so
        // the named serials argument is the only filter besides the state.
        var data = await unitOfWork.InvoiceRepository.GetTaxPayersUnRegisteredInfoAsync(InvoiceSendState.Pending,
            serials: request.Serials);
        return new BaseCommandResponse<TaxPayersInvoicesSummaryDto>()
        {
            Data = data
        };
    }
}
#endregion
