/*
 * Returns one page of a bank statement's rows. It converts the optional local date bounds to
 * system dates and passes them, with the link flag, criteria, filter, sort and page number, to
 * GetAllItemAsync. It then fills each returned row's local date before wrapping the page as the
 * response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.BankStatement;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.BankStatement.Queries;

public class GetBankStatementItemsQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<BankStatementItemDto>>>
{
    public long BankStatementCode { get; set; }
    public string? FromDateLocal { get; set; }
    public string? ToDateLocal { get; set; }
    public bool? HasBankDiscrepancyLink { get; set; }
    public string? SelectionCriteria { get; set; }

}

internal sealed class GetBankStatementItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetBankStatementItemsQuery, BaseCommandResponse<ResultSet<BankStatementItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<ResultSet<BankStatementItemDto>>> Handle(GetBankStatementItemsQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var fromDateEn = request.FromDateLocal.GetSystemDate();
        var toDateEn = request.ToDateLocal.GetSystemDate();
        var result = await unitOfWork.BankStatementRepository.GetAllItemAsync(fromDateEn, toDateEn, request.BankStatementCode,
            request.HasBankDiscrepancyLink, request.SelectionCriteria, request.Filter, request.Sort, request.PageNo);

        // Only rows in the returned page are touched; the page's other members keep what the
        // repository set.
        foreach (var x in result.Result)
        {
            // Converts each row's stored TrackingDate into the TrackingDateLocal form used by the
            // client, after the query has run.
            x.TrackingDateLocal = x.TrackingDate.GetSystemDate();
        }

        return new BaseCommandResponse<ResultSet<BankStatementItemDto>>()
        {
            Data = result
        };
    }
}
