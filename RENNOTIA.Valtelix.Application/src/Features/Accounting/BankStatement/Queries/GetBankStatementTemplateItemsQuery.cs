/*
 * Fetches the list of bank statement templates as code/name pairs through BankStatementRepository
 * and returns it in the response's Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Queries;

/// <summary>
/// Carries no parameters, so every request asks for the same template list.
/// </summary>
public class GetBankStatementTemplateItemsQuery : IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
}

internal sealed class GetBankStatementTemplateItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetBankStatementTemplateItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetBankStatementTemplateItemsQuery request, CancellationToken cancellationToken)
    {
        // The request is not read, since the query has no fields.
        var result = await unitOfWorkContext.GetUnitOfWork().BankStatementRepository.GetTemplateItemsAsync();

        // The ResultSet is returned as the repository built it, with no filtering or paging
        // applied here.
        return new BaseCommandResponse<ResultSet<CodeNameModel>> { Data = result };
    }
}
