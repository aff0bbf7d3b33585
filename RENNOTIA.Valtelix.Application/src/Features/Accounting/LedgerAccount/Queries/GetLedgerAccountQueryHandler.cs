/*
 * Loads one ledger account by code and, before returning it, calls GetFinancialStatementName with
 * the translator on the loaded DTO. The response therefore carries whatever that call fills in.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.LedgerAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.LedgerAccount.Queries;

public class GetLedgerAccountQuery : IRequest<BaseCommandResponse<LedgerAccountDto>>
{
    public long Code { get; set; }
}

internal sealed class GetLedgerAccountQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<GetLedgerAccountQuery, BaseCommandResponse<LedgerAccountDto>>
{
    public async Task<BaseCommandResponse<LedgerAccountDto>> Handle(GetLedgerAccountQuery request, CancellationToken cancellationToken)
    {
        var result = await unitOfWorkContext.GetUnitOfWork().LedgerAccountRepository
            .GetAsync(request.Code);

        // This call runs after the load and before the response is built, so the DTO is handed
        // back only after the translator has been applied.
        result.GetFinancialStatementName(translate);

        return new BaseCommandResponse<LedgerAccountDto>
        {
            Data = result
        };
    }
}
