/*
 * Answers whether a ledger account name counts as duplicated. The name and the optional code go
 * straight to IsDuplicatedAsync, and the boolean it returns becomes the response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Queries;

public class IsDuplicatedLedgerAccountQuery : IRequest<BaseCommandResponse<bool>>
{
    public string Name { get; set; }
    /// <summary>
    /// Code is nullable and is passed through as given, so a request may leave it unset.
    /// </summary>
    public long? Code { get; set; }
}
internal sealed class IsDuplicatedLedgerAccountQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<IsDuplicatedLedgerAccountQuery, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(IsDuplicatedLedgerAccountQuery request, CancellationToken cancellationToken)
    {
        var isDuplicatedName = await unitOfWorkContext.GetUnitOfWork().LedgerAccountRepository.IsDuplicatedAsync(request.Name, request.Code);

        return new BaseCommandResponse<bool>
        {
            Data = isDuplicatedName
        };
    }
}
