/*
 * Returns one page of bank accounts. The query inherits filter, sort and page number from
 * FilterModel. The handler passes those values to the bank account repository and wraps the
 * returned result set in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.BankAccount;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.BankAccount.Queries;

public class GetAllBankAccountQuery : FilterModel,
    IRequest<BaseCommandResponse<ResultSet<BankAccountDto>>>;

internal sealed class
    GetAllBankAccountQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<
        GetAllBankAccountQuery, BaseCommandResponse<ResultSet<BankAccountDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<BankAccountDto>>> Handle(GetAllBankAccountQuery request,
        CancellationToken cancellationToken)
    {
        // Nothing is validated or defaulted here, so an empty filter or page number reaches the
        // repository exactly as it was sent.
        var result = await unitOfWorkContext.GetUnitOfWork().BankAccountRepository.GetAllAsync(request.Filter,
            request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<BankAccountDto>> { Data = result };
    }
}
