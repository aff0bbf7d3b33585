/*
 * Checks whether a detail account name is already taken by asking the repository once and wrapping
 * its answer in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;
public class IsDuplicatedDetailAccountQuery : IRequest<BaseCommandResponse<bool>>
{
    public string Name { get; set; }
    public long? Code { get; set; }
}

internal sealed class IsDuplicatedDetailAccountQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<IsDuplicatedDetailAccountQuery, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<bool>> Handle(IsDuplicatedDetailAccountQuery request, CancellationToken cancellationToken)
    {
        // Code, when given, is the account being edited: it is no duplicate of itself.
        var isDuplicated = await _unitOfWorkContext.GetUnitOfWork().DetailAccountRepository.IsDuplicatedAsync(request.Name, request.Code);

        // Data is true when the repository reports a duplicate, and no failure or message is set
        // here, so callers must read Data.
        return new BaseCommandResponse<bool> { Data = isDuplicated };
    }
}
