/*
 * Answers GetAllInvoiceQuery by fetching one page of invoices from the invoice repository through
 * the unit of work, filling each row's DateLocal from its Date, and returning that page in a
 * response that sets only Data.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Invoice;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Invoice.Queries;

internal sealed class GetAllInvoiceQueryHandler : IRequestHandler<GetAllInvoiceQuery, BaseCommandResponse<ResultSet<InvoiceDto>>>
{
    #region Fields

    private readonly IUnitOfWorkContext _unitOfWorkContext;

    #endregion

    #region Ctor

    public GetAllInvoiceQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    #endregion

    public async Task<BaseCommandResponse<ResultSet<InvoiceDto>>> Handle(GetAllInvoiceQuery request, CancellationToken cancellationToken)
    {
        // The request's own fields go through unchanged, and the string "*" is passed as the last
        // argument.
        var result = await _unitOfWorkContext.GetUnitOfWork().InvoiceRepository.GetAll2(request.FiscalYear, request.TaxPayersSendStatus, request.Filter, request.Sort, request.PageNo, "*");

        foreach (var item in result.Result)
        {
            // Rows are changed in place, so the ResultSet returned below carries the converted
            // DateLocal values.
            item.DateLocal = item.Date.GetSystemDate();
        }
        
        return new BaseCommandResponse<ResultSet<InvoiceDto>> { Data = result };
    }
}
