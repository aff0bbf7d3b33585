/*
 * Fetches the footer data for a bank statement's item list. The query holds the statement code, a
 * local-date range, an optional discrepancy-link flag and selection criteria. The footer and
 * filter come from the inherited footer model. The handler turns both dates into system dates with
 * default as the fallback and passes everything to one repository call.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Article;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Queries;

public class GetBankStatementItemActionQuery : ActionFooterModel, IRequest<BaseCommandResponse<BankStatementItemActionDto>>
{
    public long BankStatementCode { get; set; }
    public string FromDateLocal { get; set; }
    public string ToDateLocal { get; set; }
    public bool? HasBankDiscrepancyLink { get; set; }
    public string SelectionCriteria { get; set; }
}

internal sealed class GetBankStatementItemActionQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetBankStatementItemActionQuery, BaseCommandResponse<BankStatementItemActionDto>>
{
    /// <summary>
    /// The cancellation token is not forwarded to the repository.
    /// </summary>
    public async Task<BaseCommandResponse<BankStatementItemActionDto>> Handle(GetBankStatementItemActionQuery request, CancellationToken cancellationToken)
    {
        // The footer of the statement's items: the same selection as the item list.
        var result = await unitOfWorkContext.GetUnitOfWork().BankStatementRepository.GetItemActionAsync(
            request.ActionFooter,
            request.FromDateLocal.GetSystemDate(defaultDate: default), request.ToDateLocal.GetSystemDate(defaultDate: default),
            request.BankStatementCode, request.HasBankDiscrepancyLink, request.SelectionCriteria, request.Filter);

        // The repository result is wrapped as it is, with no null check.
        return new BaseCommandResponse<BankStatementItemActionDto> { Data = result };
    }
}
