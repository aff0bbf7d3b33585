/*
 * Answers a MediatR query for the bank names used on cheques, returned as code and name pairs in a
 * BaseCommandResponse.
 */
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Cheque.Queries;

public class GetChequeBankNameQuery : ComboParamModel, IRequest<BaseCommandResponse<IEnumerable<CodeNameModel>>>
{
}

internal sealed class GetChequeBankNameQueryHandler : IRequestHandler<GetChequeBankNameQuery, BaseCommandResponse<IEnumerable<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetChequeBankNameQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<CodeNameModel>>> Handle(GetChequeBankNameQuery request, CancellationToken cancellationToken)
    {
        // No field inherited from ComboParamModel is passed on, so every request gets the same
        // list from the repository.
        var result = await _unitOfWorkContext.GetUnitOfWork().TreasuryDocumentRepository.GetBankNamesAsync();

        return new BaseCommandResponse<IEnumerable<CodeNameModel>>() { Data = result };
    }
}
