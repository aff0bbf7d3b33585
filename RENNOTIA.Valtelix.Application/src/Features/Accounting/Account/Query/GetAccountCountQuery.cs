/*
 * Answers a count query by reading five account-level counts from the current unit of work and
 * packing them into one AccountCountDto. The handler reads nothing from the request. MediatR
 * routes GetAccountCountQuery to it, and it fetches the unit of work from the injected context on
 * each call.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Account.Query;

/// <summary>
/// Takes no parameters. The response carries an AccountCountDto.
/// </summary>
public class GetAccountCountQuery : IRequest<BaseCommandResponse<AccountCountDto>>
{
}

internal sealed class GetAccountCountQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetAccountCountQuery, BaseCommandResponse<AccountCountDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<AccountCountDto>> Handle(GetAccountCountQuery request, CancellationToken cancellationToken)
    {
        // Each level's repository counts its own accounts, as the coding settings count them.
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The five counts are awaited one after another in the order written, and each finishes
        // before the next starts. They all come from the same unit of work, and the response sets
        // only Data.
        return new BaseCommandResponse<AccountCountDto>()
        {
            Data = new AccountCountDto()
            {
                GroupAccountCount = await unitOfWork.GroupAccountRepository.GetCountAsync(),
                LedgerAccountCount = await unitOfWork.LedgerAccountRepository.GetCountAsync(),
                SubsidiaryAccountCount = await unitOfWork.SubsidiaryAccountRepository.GetCountAsync(),
                DetailAccountGroupCount = await unitOfWork.DetailAccountGroupRepository.GetCountAsync(),
                DetailAccountCount = await unitOfWork.DetailAccountRepository.GetCountAsync()
            }
        };
    }
}
