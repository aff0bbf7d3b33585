/*
 * Loads one page of detailed invoices for the logged-in user's current fiscal year. For a not-sent
 * tax status it first narrows the caller's filter text to the date range held in the tax-payer key
 * values. It then reads the TaxSendOnlyControled setting and passes it to the invoice repository,
 * together with the request's statuses, sort, page and field list.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Enums.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Enums.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Sale;
using System.Collections.Generic;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;
#region Request
#endregion
#region Handler
internal sealed class GetInvoiceListQueryHandler : IRequestHandler<GetInvoiceListQuery,
    BaseCommandResponse<IEnumerable<InvoiceDetailedDto>>>
{
    #region Private Fields
    private readonly IUnitOfWorkContext unitOfWorkContext;

    private readonly ITokenHelper tokenHelper;

    private readonly IMediator _mediator;
    #endregion
    #region Ctor
    public GetInvoiceListQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, IMediator mediator)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.tokenHelper = tokenHelper;
        _mediator = mediator;
    }
    #endregion
    public async Task<BaseCommandResponse<IEnumerable<InvoiceDetailedDto>>> Handle(GetInvoiceListQuery request, CancellationToken cancellationToken)
    {
        if (request.TaxPayersSendStatus == SendStatus.NotSend)
        {
            // Only the not-sent listing is limited by this date range; other statuses keep the
            // caller's filter untouched.
            var dataDates = (await _mediator.Send(new GetTaxPayersKeyValueQuery())).Data;
            // Each bound is added only when its date is set, so with only FromDate set just the
            // lower-bound clause is appended. The clause starts with AND, joining it to the
            // condition Filter already holds, and it changes the request object itself.
            if (dataDates.FromDate.IsNotEmpty())
            {
                request.Filter += " AND CAST(FactorDate as date) >=" + (dataDates.FromDate!.GetSystemDate().GetSystemDateToSql());
            }
            if (dataDates.ToDate.IsNotEmpty())
            {
                request.Filter += " AND CAST(FactorDate as date) <=" + dataDates.ToDate!.GetSystemDate().GetSystemDateToSql();
            }
        }
        // The fiscal year comes from the login token, not from the request.
        var fiscalYear = tokenHelper.LoginInfo.CurrentYear;
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        var TaxSendOnlyControled = (await _mediator.Send(new GetKeyValueQuery()
        {
            Key = "TaxSendOnlyControled",

        })).Data.ToBool();

        var data = await unitOfWork.InvoiceRepository.GetAll(fiscalYear, request.TaxPayersSendStatus,request.TaxPayersErrorStatus, TaxSendOnlyControled, request.Filter, request.Sort, request.PageNo, request.Fields);
        return new BaseCommandResponse<IEnumerable<InvoiceDetailedDto>>
        {
            Data = data
        };
    }
}
#endregion
