/*
 * Fetches one bank account by its long Code. The handler takes a unit of work from the context,
 * calls BankAccountRepository.GetAsync, and wraps the result as Data in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Queries
{
    public class GetBankAccountQuery : IRequest<BaseCommandResponse<BankAccountDto>>
    {
        public long Code { get; set; }
    }

    internal sealed class GetBankAccountQueryHandler : IRequestHandler<GetBankAccountQuery, BaseCommandResponse<BankAccountDto>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        public GetBankAccountQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<BankAccountDto>> Handle(GetBankAccountQuery request, CancellationToken cancellationToken)
        {
            // The handler adds no checks of its own: whatever GetAsync returns becomes Data
            // unchanged, and no message is set.
            var response = await _unitOfWorkContext.GetUnitOfWork().BankAccountRepository.GetAsync(request.Code);
            return new BaseCommandResponse<BankAccountDto>() { Data = response };
        }

    }
}
