/*
 * Answers a query for a summary over one bank statement's rows. It converts the optional local
 * date bounds to system dates and passes them to the repository's GetItemActionAsync. The footer
 * action, link flag, selection criteria and filter are forwarded unchanged. The repository's
 * result is wrapped as the response data with no further change.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Queries;

/// <summary>
/// ActionFooter and Filter come from the ActionFooterModel base and are forwarded as they are.
/// </summary>
public class GetBankStatementItemsActionQuery : ActionFooterModel, IRequest<BaseCommandResponse<BankStatementItemActionDto>>
{
    public long BankStatementCode { get; set; }
    public string? FromDateLocal { get; set; }
    public string? ToDateLocal { get; set; }
    public bool? HasBankDiscrepancyLink { get; set; }
    public string? SelectionCriteria { get; set; }

}

internal sealed class GetBankStatementItemsActionQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetBankStatementItemsActionQuery, BaseCommandResponse<BankStatementItemActionDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<BankStatementItemActionDto>> Handle(GetBankStatementItemsActionQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // A missing bound is passed on as whatever GetSystemDate yields for it; the handler adds
        // no default.
        var fromDateEn = request.FromDateLocal.GetSystemDate();
        var toDateEn = request.ToDateLocal.GetSystemDate();
        var result = await unitOfWork.BankStatementRepository.GetItemActionAsync(request.ActionFooter ,fromDateEn, toDateEn, request.BankStatementCode,
            request.HasBankDiscrepancyLink, request.SelectionCriteria, request.Filter);

        return new BaseCommandResponse<BankStatementItemActionDto>
        {
            Data = result,
        };
    }
}
