/*
 * Builds the summary of invoices already sent, for the fiscal year of the logged-in user. The
 * request carries no input. The handler reads the current year from the token helper, then makes
 * three repository calls on one unit of work: the earliest error date, the last valid invoice date
 * and the sent-invoice summary up to that date.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Enums.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;
#region Request
public class GetSentInvoiceInfoQuery : IRequest<BaseCommandResponse<TaxPayersInvoicesSummaryDto>>
{
}
#endregion
#region Handler
internal sealed class GetSentInvoiceInfoQueryHandler : IRequestHandler<GetSentInvoiceInfoQuery, BaseCommandResponse<TaxPayersInvoicesSummaryDto>>
{
    #region Private Fields
    private readonly IUnitOfWorkContext unitOfWorkContext;

    private readonly ITokenHelper tokenHelper;

    #endregion
    #region Ctor
    public GetSentInvoiceInfoQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.tokenHelper = tokenHelper;
    }
    #endregion
    public async Task<BaseCommandResponse<TaxPayersInvoicesSummaryDto>> Handle(GetSentInvoiceInfoQuery request, CancellationToken cancellationToken)
    {
        var fiscalYear = tokenHelper.LoginInfo.CurrentYear;
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        var minDateError = await unitOfWork.InvoiceRepository.GetMinDateTaxPayersError(fiscalYear);
        // This handler passes true here, where the unsent handler passes false. The result goes
        // through GetSystemDate to become the summary's cutoff.
        var lastDate = await unitOfWork.InvoiceRepository.GetTaxPayersValidLastInvoiceDate(fiscalYear, true);
        var data = await unitOfWork.InvoiceRepository.GetTaxPayersUnRegisteredInfoAsync(InvoiceSendState.Sent, lastDate.GetSystemDate());
        // The earliest error date is assigned after the query, overwriting any MinDateError the
        // repository set.
        data.MinDateError = minDateError;
        return new BaseCommandResponse<TaxPayersInvoicesSummaryDto>
        {
            Data = data
        };
    }
}
#endregion
