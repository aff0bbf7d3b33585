/*
 * Returns one page of detailed invoices for the current fiscal year of the logged-in user. When
 * the request asks for the not-sent tax status, the date range from the tax-payer key values is
 * first appended to the filter text. The TaxSendOnlyControled key value is then read and handed to
 * the invoice repository, along with the request's paging, sorting and field list.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;


namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries
{
    internal sealed partial class GetInvoiceListQueryHandler : IRequestHandler<GetInvoiceListQuery, BaseCommandResponse<IEnumerable<InvoiceDetailedDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITokenHelper _tokenHelper;
        private readonly IMediator _mediator;
        public GetInvoiceListQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
            _mediator = mediator;
        }
        public async Task<BaseCommandResponse<IEnumerable<InvoiceDetailedDto>>> Handle(GetInvoiceListQuery request, CancellationToken cancellationToken)
        {
            if (request.TaxPayersSendStatus == Enums.Sale.TaxPayers.SendStatus.NotSend)
            {
                var taxPayersKeyValue = (await _mediator.Send(new GetTaxPayersKeyValueQuery())).Data;
                string fromDate = taxPayersKeyValue.FromDate;
                string toDate = taxPayersKeyValue.ToDate;

                // An empty bound is skipped, so either end of the range may stay open. Example:
                // with no ToDate only the >= clause is added. The text is appended to
                // request.Filter itself.
                if (fromDate.IsNotEmpty())
                    request.Filter += " AND CAST(FactorDate as date) >=" + fromDate.GetSystemDate().GetSystemDateToSql();
                if (toDate.IsNotEmpty())
                    request.Filter += " AND CAST(FactorDate as date) <=" + toDate.GetSystemDate().GetSystemDateToSql();
            }
            // Read from the login token rather than the request.
            long fiscalYear = _tokenHelper.LoginInfo.CurrentYear;
            IUnitOfWork _unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // ToBool is given false as its fallback value.
            bool TaxSendOnlyControled = (await _mediator.Send(new GetKeyValueQuery { Key = "TaxSendOnlyControled" })).Data.ToBool(false);
            // The filter, sort, page number and field list are passed on exactly as they stand
            // after the date clauses above.
            IEnumerable<InvoiceDetailedDto> Data = await _unitOfWork.InvoiceRepository.GetAll(
                                    fiscalYear,
                                    request.TaxPayersSendStatus,
                                    request.TaxPayersErrorStatus,
                                    TaxSendOnlyControled,
                                    request.Filter,
                                    request.Sort,
                                    request.PageNo,
                                    request.Fields);
            return new BaseCommandResponse<IEnumerable<InvoiceDetailedDto>>
            {
                Data = Data
            };
        }
    }
}
