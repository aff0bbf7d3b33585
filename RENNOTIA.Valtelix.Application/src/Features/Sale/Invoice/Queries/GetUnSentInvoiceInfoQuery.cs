/*
 * Builds the taxpayer summary for invoices not yet sent, up to a cutoff date, for the logged-in
 * user's current fiscal year. When the caller gives no ToDate, the handler derives one from the
 * earliest error date or, if there is none, from the last valid invoice date. It reads the
 * TaxSendOnlyControled setting through a separate key-value query and passes it with the cutoff to
 * the repository for the UnSent state. Like the sent handler, it copies the earliest error date
 * onto the result.
 */
using MediatR;
using System.Threading;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Enums.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using System;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries
{
    public class GetUnSentInvoiceInfoQuery : IRequest<BaseCommandResponse<TaxPayersInvoicesSummaryDto>>
    {
        public DateTime? ToDate { get; set; }
    }
    internal sealed partial class GetUnSentInvoiceInfoQueryHandler : IRequestHandler<GetUnSentInvoiceInfoQuery, BaseCommandResponse<TaxPayersInvoicesSummaryDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITokenHelper _tokenHelper;
        private readonly IMediator _mediator;
        public GetUnSentInvoiceInfoQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
            _mediator = mediator;
        }

        public async Task<BaseCommandResponse<TaxPayersInvoicesSummaryDto>> Handle(GetUnSentInvoiceInfoQuery request, CancellationToken cancellationToken)
        {
            long fiscalYear = _tokenHelper.LoginInfo.CurrentYear;
            IUnitOfWork _unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            string? minDateError = await _unitOfWork.InvoiceRepository.GetMinDateTaxPayersError(fiscalYear);

            // The error-date string is reused as the working cutoff string.
            string? toDateString = minDateError;
            if (request.ToDate == null)
            {
                // With no recorded error date, the last valid invoice date is used, with false as
                // the flag.
                if (toDateString.IsEmpty())
                {
                    toDateString = await _unitOfWork.InvoiceRepository.GetTaxPayersValidLastInvoiceDate(fiscalYear, false);
                }
                else
                {
                    DateTime? tempDate = toDateString.GetSystemDate();
                    // The cutoff becomes the day before the earliest error date; for example, an
                    // error on the 10th gives a cutoff of the 9th. An unparseable string gives
                    // null.
                    toDateString = tempDate.HasValue ? tempDate.Value.AddDays(-1).GetSystemDate() : null;
                }
                // The derived date is written back into the request object, so the caller's query
                // is changed. An explicit ToDate skips this block, and the error date never caps
                // it.
                request.ToDate = toDateString.GetSystemDate();
            }

            // The setting is converted with ToBool, given false as its default.
            bool TaxSendOnlyControled = (await _mediator.Send(new GetKeyValueQuery { Key = "TaxSendOnlyControled" })).Data.ToBool(false);
            TaxPayersInvoicesSummaryDto Data = await _unitOfWork.InvoiceRepository.GetTaxPayersUnRegisteredInfoAsync(
                                                InvoiceSendState.UnSent,
                                                request.ToDate,
                                                TaxSendOnlyControled,
                                                default);
            // Here too the repository must return a non-null summary, or this assignment throws.
            Data.MinDateError = minDateError;
            return new BaseCommandResponse<TaxPayersInvoicesSummaryDto>
            {
                Data = Data
            };
        }
    }
}
