/*
 * Answers a MediatR query that fills a cash subsidiary account selection list. The handler passes
 * the search text and selected code from ComboParamModel to the repository. It then removes
 * repeated codes before wrapping the result set in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries;

public class GetCashSubsidiaryAccountItemsQuery : ComboParamModel,
    IRequest<BaseCommandResponse<ResultSet<SubsidiaryAccountItemDto>>>
{
}

internal sealed class GetCashSubsidiaryAccountItemsQueryHandler : IRequestHandler<GetCashSubsidiaryAccountItemsQuery,
    BaseCommandResponse<ResultSet<SubsidiaryAccountItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCashSubsidiaryAccountItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<SubsidiaryAccountItemDto>>> Handle(
        GetCashSubsidiaryAccountItemsQuery request, CancellationToken cancellationToken)
    {
        var itemsResultSet = await _unitOfWorkContext.GetUnitOfWork().SubsidiaryAccountRepository
            .GetCashItemsAsync(request.Search, request.SelectedCode);

        // Keeps the first item for each Code, so items with codes 5, 5, 7 become 5, 7. The
        // sequence is evaluated lazily, and Result must not be null, because DistinctBy throws on
        // a null source.
        itemsResultSet.Result = itemsResultSet.Result.DistinctBy(x => x.Code);

        return new BaseCommandResponse<ResultSet<SubsidiaryAccountItemDto>>()
        {
            Data = itemsResultSet
        };
    }
}
