/*
 * Answers a MediatR request for incoming cheques on one date. The handler asks the treasury
 * document repository for them, with the date as the only value it supplies. It sets each row's
 * local date from its stored date and wraps the set in a command response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.Cheque;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Queries;

public class GetAllChequeInByDateQuery : IRequest<BaseCommandResponse<ResultSet<ChequeInLiteDto>>>
{
    public DateTime Date { get; set; }
}

internal sealed class GetAllChequeInByDateQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<GetAllChequeInByDateQuery, BaseCommandResponse<ResultSet<ChequeInLiteDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<ChequeInLiteDto>>> Handle(GetAllChequeInByDateQuery request,
        CancellationToken cancellationToken)
    {
        // The first two arguments are null, so request.Date is the only value this query narrows
        // by.
        var result = await unitOfWorkContext.GetUnitOfWork().TreasuryDocumentRepository.GetAllChequeInAsync(null,
            null, request.Date);

        // Each row's DateLocal is taken from its Date through GetSystemDate before the set is
        // returned. An empty Result leaves nothing to convert.
        foreach (var item in result.Result)
        {
            item.DateLocal = item.Date.GetSystemDate();
        }

        return new BaseCommandResponse<ResultSet<ChequeInLiteDto>>
        {
            Data = result
        };
    }
}
