/*
 * Builds the summary of invoices not yet sent, for the logged-in user's fiscal year. The handler
 * reads the earliest error date and works out a cutoff date. It then asks the key-value query,
 * through the mediator, whether only controlled invoices may be sent, and passes the cutoff and
 * that flag to the repository. The earliest error date is copied onto the result.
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
using System;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;
#region Request
public class GetUnSentInvoiceInfoQuery : IRequest<BaseCommandResponse<TaxPayersInvoicesSummaryDto>>
{
    public DateTime? ToDate { get; set; }
}
#endregion
#region Handler
internal sealed class GetUnSentInvoiceInfoQueryHandler : IRequestHandler<GetUnSentInvoiceInfoQuery, BaseCommandResponse<TaxPayersInvoicesSummaryDto>>
{
    #region Private Fields
    private readonly IUnitOfWorkContext unitOfWorkContext;

    private readonly ITokenHelper tokenHelper;

    private readonly IMediator _mediator;
    #endregion
    #region Ctor
    public GetUnSentInvoiceInfoQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, IMediator mediator)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.tokenHelper = tokenHelper;
        _mediator = mediator;   
    }
    #endregion

    public async Task<BaseCommandResponse<TaxPayersInvoicesSummaryDto>> Handle(GetUnSentInvoiceInfoQuery request, CancellationToken cancellationToken)
    {
        var fiscalYear = tokenHelper.LoginInfo.CurrentYear;
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        var minDateError = await unitOfWork.InvoiceRepository.GetMinDateTaxPayersError(fiscalYear);
        var lastDate = minDateError;
        // An explicit ToDate always wins. Without one, the cutoff is the day before the earliest
        // error, so an error on day N limits the summary to day N−1. When there is no error, the
        // cutoff is the last valid invoice date instead.
        if (request.ToDate == null)
        {
            if (lastDate.IsEmpty())
                lastDate = await unitOfWork.InvoiceRepository.GetTaxPayersValidLastInvoiceDate(fiscalYear,false);
            else
                lastDate = minDateError!.GetSystemDate()?.AddDays(-1).GetSystemDate();
        }
        // The stored TaxSendOnlyControled value is turned into a bool with ToBool and passed as
        // the repository's third argument.
        var TaxSendOnlyControled = (await _mediator.Send(new GetKeyValueQuery()
        {
            Key = "TaxSendOnlyControled",

        })).Data.ToBool();

        // With a ToDate, the lastDate left equal to minDateError is ignored here.
        var data = await unitOfWork.InvoiceRepository.GetTaxPayersUnRegisteredInfoAsync(InvoiceSendState.UnSent, (request.ToDate ?? lastDate.GetSystemDate()), TaxSendOnlyControled);
        data.MinDateError = minDateError;
        return new BaseCommandResponse<TaxPayersInvoicesSummaryDto>
        {
            Data = data
        };
    }
}
#endregion
