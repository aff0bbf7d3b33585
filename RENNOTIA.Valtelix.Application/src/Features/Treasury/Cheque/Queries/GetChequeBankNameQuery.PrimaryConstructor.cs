/*
 * Supplies the bank names used for cheques as code-name pairs. The handler calls the repository's
 * bank name lookup and wraps the list in a command response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Queries;

public class GetChequeBankNameQuery : ComboParamModel, IRequest<BaseCommandResponse<IEnumerable<CodeNameModel>>>
{
}

internal sealed class GetChequeBankNameQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    : IRequestHandler<GetChequeBankNameQuery, BaseCommandResponse<IEnumerable<CodeNameModel>>>
{
    public async Task<BaseCommandResponse<IEnumerable<CodeNameModel>>> Handle(GetChequeBankNameQuery request,
        CancellationToken cancellationToken)
    {
        // None of the ComboParamModel values carried by the request is passed on, so every call
        // asks the repository for the same list.
        var result = await unitOfWorkContext.GetUnitOfWork().TreasuryDocumentRepository
            .GetBankNamesAsync();
        return new BaseCommandResponse<IEnumerable<CodeNameModel>>
        {
            Data = result
        };
    }
}
