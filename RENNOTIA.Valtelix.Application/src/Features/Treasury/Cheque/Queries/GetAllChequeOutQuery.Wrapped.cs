/*
 * Serves a paged, filtered list of outgoing cheques. On top of the shared filter model, the query
 * carries an exact date, a date range and a cheque book code. The handler forwards these, with the
 * filter, sort and page number, to the treasury document repository. It then sets each row's local
 * date from its stored date and wraps the result set in a command response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Queries;

public class GetAllChequeOutQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ChequeOutLiteDto>>>
{
    /// <summary>
    /// Date and the FromDate/ToDate range are both passed through as they are, and the handler
    /// checks no relation between them.
    /// </summary>
    public DateTime? Date { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }
    public long? ChequeBookCode { get; set; }
}

internal sealed class GetAllChequeOutQueryHandler : IRequestHandler<GetAllChequeOutQuery,
    BaseCommandResponse<ResultSet<ChequeOutLiteDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllChequeOutQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<ChequeOutLiteDto>>> Handle(GetAllChequeOutQuery request,
        CancellationToken cancellationToken)
    {
        // The argument order matters. The book code, single date and range sit between two leading
        // nulls and a null placed before Filter, and any unset nullable value reaches the
        // repository as null.
        var result = await _unitOfWorkContext.GetUnitOfWork().TreasuryDocumentRepository.GetAllChequeOutAsync(null,
            null,
            request.ChequeBookCode, request.Date, request.FromDate, request.ToDate, null, request.Filter, request.Sort,
            request.PageNo);
        // Rows are changed in place, so DateLocal is filled on the same set that goes into Data.
        foreach (var item in result.Result)
        {
            item.DateLocal = item.Date.GetSystemDate();
        }

        return new BaseCommandResponse<ResultSet<ChequeOutLiteDto>>
        {
            Data = result
        };
    }
}
