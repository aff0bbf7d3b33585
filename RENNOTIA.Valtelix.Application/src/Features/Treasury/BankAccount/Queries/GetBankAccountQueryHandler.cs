/*
 * Fetches one bank account by code from the bank account repository of the current unit of work.
 * It returns the account as a BankAccountDto inside a BaseCommandResponse and sets no other
 * response fields.
 */
namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Queries;

using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;

using RENNOTIA.Valtelix.Application.Responses;

using MediatR;

internal sealed class GetBankAccountQueryHandler : IRequestHandler<GetBankAccountQuery, BaseCommandResponse<BankAccountDto>>
{
    #region Fields ...

    private IUnitOfWorkContext _unitOfWorkContext;

    #endregion

    #region Constructor ...

    public GetBankAccountQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    #endregion

    #region Actions ...

    public async Task<BaseCommandResponse<BankAccountDto>> Handle(GetBankAccountQuery request, CancellationToken cancellationToken)
    {
        // The DTO is returned exactly as the repository gives it, with no null check.
        BankAccountDto dto = await _unitOfWorkContext.GetUnitOfWork().BankAccountRepository.GetAsync(request.Code);
        return new BaseCommandResponse<BankAccountDto> { Data = dto };
    }

    #endregion
}
