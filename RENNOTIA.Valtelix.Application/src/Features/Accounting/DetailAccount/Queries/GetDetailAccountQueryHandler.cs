/*
 * Returns one detail account found either by its Id or by its Code through the detail-account
 * repository. The handler only chooses which lookup to call and wraps the result.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;

/// <summary>
/// Reads one detail account by Id when Id is given, otherwise by Code; with neither, Data stays
/// null.
/// </summary>
internal sealed class GetDetailAccountQueryHandler
    : IRequestHandler<GetDetailAccountQuery, BaseCommandResponse<DetailAccountDto>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;

    public GetDetailAccountQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<DetailAccountDto>> Handle(GetDetailAccountQuery request, CancellationToken cancellationToken)
    {
        // The repository is taken from a fresh GetUnitOfWork call on each request.
        var repository = unitOfWorkContext.GetUnitOfWork().DetailAccountRepository;

        DetailAccountDto? detailAccount = null;
        // Id takes precedence, so a request carrying both Id and Code ignores the Code entirely.
        if (request.Id.HasValue)
            detailAccount = await repository.GetByIdAsync(request.Id.Value);
        else if (request.Code.HasValue)
            detailAccount = await repository.GetByCodeAsync(request.Code.Value);

        // Whatever the chosen lookup returns is passed on unchecked.
        return new BaseCommandResponse<DetailAccountDto>
        {
            Data = detailAccount
        };
    }
}
