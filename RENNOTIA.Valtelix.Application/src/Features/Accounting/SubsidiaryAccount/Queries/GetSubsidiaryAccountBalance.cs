/*
 * Answers a MediatR query for subsidiary account balances tied to one accounting document. Unlike
 * the other subsidiary account queries, it reads from the document repository, passing the
 * document number, date and fiscal year. It returns the sequence it gets in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

public class GetSubsidiaryAccountBalanceQuery : IRequest<BaseCommandResponse<IEnumerable<SubsiadiaryAccountBalanceDto>>>
{
    public long DocumentNumber { get; set; }
    public DateTime DocumentDate { get; set; }
    /// <summary>
    /// FiscalYear is a short, so it cannot carry a value above 32767. All three fields are
    /// non-nullable and fall back to 0 or DateTime.MinValue when unset.
    /// </summary>
    public short FiscalYear { get; set; }
}

internal sealed class GetSubsidiaryAccountBalanceQueryHandler : IRequestHandler<GetSubsidiaryAccountBalanceQuery,
    BaseCommandResponse<IEnumerable<SubsiadiaryAccountBalanceDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetSubsidiaryAccountBalanceQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<SubsiadiaryAccountBalanceDto>>> Handle(
        GetSubsidiaryAccountBalanceQuery request, CancellationToken cancellationToken)
    {
        var subsidiaryAccountsBalance = await _unitOfWorkContext.GetUnitOfWork().DocumentRepository
            .GetSubsidiaryAccountBalance(request.DocumentNumber, request.DocumentDate, request.FiscalYear);

        var result = new BaseCommandResponse<IEnumerable<SubsiadiaryAccountBalanceDto>>()
        {
            Data = subsidiaryAccountsBalance
        };

        return result;
    }
}
