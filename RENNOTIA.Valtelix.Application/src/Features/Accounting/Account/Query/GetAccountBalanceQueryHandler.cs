using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Account.Query;

/// <summary>
/// Returns the balance (debit minus credit) of the given account chain in the logged-in fiscal
/// year, so a positive value is a debit balance. Levels left null are not filtered.
/// </summary>
internal sealed class GetAccountBalanceQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetAccountBalanceQuery, BaseCommandResponse<decimal>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<decimal>> Handle(GetAccountBalanceQuery request, CancellationToken cancellationToken)
    {
        var account = new Domain.ValueObjects.Account(request.Account.SubsidiaryCode, request.Account.DetailCode,
            request.Account.CostCenterCode, request.Account.ProjectCode);

        var balance = await _unitOfWorkContext.GetUnitOfWork().DocumentRepository.GetAccountBalanceAsync(account);

        return new BaseCommandResponse<decimal>
        {
            Data = balance
        };
    }
}
