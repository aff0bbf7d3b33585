/*
 * Builds the taxpayer summary for invoices already in the Sent state for the logged-in user's
 * current fiscal year. The handler takes the year from the token helper and uses one unit of work
 * for three repository calls. It reads the earliest error date, then the last valid invoice date,
 * and converts that date with GetSystemDate to bound the Sent-state summary. The earliest error
 * date is then copied onto the summary, so callers get both the counts and that date from one
 * response.
 */
using MediatR;
using System.Threading;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Enums.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries
{
    public class GetSentInvoiceInfoQuery : IRequest<BaseCommandResponse<TaxPayersInvoicesSummaryDto>>
    {
    }
    internal sealed partial class GetSentInvoiceInfoQueryHandler : IRequestHandler<GetSentInvoiceInfoQuery, BaseCommandResponse<TaxPayersInvoicesSummaryDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITokenHelper _tokenHelper;

        public GetSentInvoiceInfoQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<TaxPayersInvoicesSummaryDto>> Handle(GetSentInvoiceInfoQuery request, CancellationToken cancellationToken)
        {
            // The year comes from the caller's login info, not from the request, which carries no
            // fields.
            long fiscalYear = _tokenHelper.LoginInfo.CurrentYear;
            IUnitOfWork _unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            string? minDateError = await _unitOfWork.InvoiceRepository.GetMinDateTaxPayersError(fiscalYear);
            // Passes true here, where the unsent handler passes false for the same call.
            string? lastInvoiceDate = await _unitOfWork.InvoiceRepository.GetTaxPayersValidLastInvoiceDate(fiscalYear, true);
            // The last-invoice date string becomes the date argument; the control-flag and serial
            // slots are left at their defaults.
            TaxPayersInvoicesSummaryDto Data = await _unitOfWork.InvoiceRepository.GetTaxPayersUnRegisteredInfoAsync(
                                                InvoiceSendState.Sent,
                                                lastInvoiceDate.GetSystemDate(),
                                                default,
                                                default);
            // The repository must return a non-null summary, or this assignment throws.
            Data.MinDateError = minDateError;
            return new BaseCommandResponse<TaxPayersInvoicesSummaryDto>
            {
                Data = Data
            };
        }
    }
}
