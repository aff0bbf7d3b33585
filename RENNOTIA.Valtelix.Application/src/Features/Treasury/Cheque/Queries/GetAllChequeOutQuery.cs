/*
 * Answers a MediatR query for outgoing cheques, narrowed by cheque book, a single date or a date
 * range, plus the paging and filtering fields inherited from FilterModel. The handler forwards
 * every criterion to the treasury document repository as named arguments. It then sets each row's
 * DateLocal from its Date through GetSystemDate and wraps the set in a BaseCommandResponse.
 */
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Queries;

public class GetAllChequeOutQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ChequeOutLiteDto>>>
{
    /// <summary>
    /// The three date fields and ChequeBookCode are nullable and are passed through unchanged, so
    /// the repository decides how a null, or Date combined with FromDate and ToDate, narrows the
    /// search.
    /// </summary>
    public DateTime? Date { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public long? ChequeBookCode { get; set; }
}

internal sealed class GetAllChequeOutQueryHandler : IRequestHandler<GetAllChequeOutQuery, BaseCommandResponse<ResultSet<ChequeOutLiteDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllChequeOutQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<ChequeOutLiteDto>>> Handle(GetAllChequeOutQuery request, CancellationToken cancellationToken)
    {
        var result = await _unitOfWorkContext.GetUnitOfWork().TreasuryDocumentRepository.GetAllChequeOutAsync(chequeBookCode: request.ChequeBookCode,
                                                                                               date: request.Date,
                                                                                               fromDate: request.FromDate,
                                                                                               toDate: request.ToDate,
                                                                                               filter: request.Filter,
                                                                                               sort: request.Sort,
                                                                                               pageNo: request.PageNo);
        // DateLocal is set after paging, so only the rows of the returned page are converted.
        foreach (var cheque in result.Result)
        {
            cheque.DateLocal = cheque.Date.GetSystemDate();
        }

        return new BaseCommandResponse<ResultSet<ChequeOutLiteDto>>() { Data = result };
    }
}
