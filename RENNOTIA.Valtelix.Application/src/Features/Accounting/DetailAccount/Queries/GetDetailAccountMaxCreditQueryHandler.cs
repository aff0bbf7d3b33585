/*
 * Answers GetDetailAccountMaxCreditQuery by passing its three fields to the detail-account
 * repository from the current unit of work. The rows come back as the response's Data, and no
 * validation or error handling is done here.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;

internal sealed class GetDetailAccountMaxCreditQueryHandler
    : IRequestHandler<GetDetailAccountMaxCreditQuery,
        BaseCommandResponse<IEnumerable<DetailAccountCreditDto>>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;

    public GetDetailAccountMaxCreditQueryHandler( IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<DetailAccountCreditDto>>> Handle(GetDetailAccountMaxCreditQuery request, CancellationToken cancellationToken)
    {
        // The unit of work is fetched from the context on each call rather than kept in a field.
        // The repository's result is returned as is, without checking for null or empty.
        var detailAccountCredit = await unitOfWorkContext.GetUnitOfWork().DetailAccountRepository.GetDetailAccountMaxCredit( request.DocumentNumber, request.DocumentDate, request.FiscalYear);

        return new BaseCommandResponse<IEnumerable<DetailAccountCreditDto>>
        {
            Data = detailAccountCredit
        };
    }
}
