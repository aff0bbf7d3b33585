/*
 * Answers a MediatR query for incoming cheques on one date. The handler asks the treasury document
 * repository for cheques matching the requested Date, sets each row's DateLocal from its Date
 * through GetSystemDate, and wraps the result set in a BaseCommandResponse.
 */
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Queries;

public class GetAllChequeInByDateQuery : IRequest<BaseCommandResponse<ResultSet<ChequeInLiteDto>>>
{
    public DateTime Date { get; set; }
}

internal sealed class GetAllChequeInByDateQueryHandler : IRequestHandler<GetAllChequeInByDateQuery, BaseCommandResponse<ResultSet<ChequeInLiteDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllChequeInByDateQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<ChequeInLiteDto>>> Handle(GetAllChequeInByDateQuery request, CancellationToken cancellationToken)
    {
        var result = await _unitOfWorkContext.GetUnitOfWork().TreasuryDocumentRepository.GetAllChequeInAsync(date: request.Date);

        // An empty Result skips the loop, and the empty set is returned unchanged.
        foreach (var cheque in result.Result)
        {
            cheque.DateLocal = cheque.Date.GetSystemDate();
        }
        
        return new BaseCommandResponse<ResultSet<ChequeInLiteDto>>() { Data = result };
    }
}
