using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Queries;

/// <summary>
/// Returns treaty rows as code and name pairs for pick lists, filtered by search text.
/// </summary>
internal sealed class GetTreatyRowItemsQueryHandler : IRequestHandler<GetTreatyRowItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;

    public GetTreatyRowItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetTreatyRowItemsQuery request, CancellationToken cancellationToken)
    {
        // SelectedCode lets the repository keep the current choice in the list alongside the
        // search matches.
        var items = await _unitOfWorkContext.GetUnitOfWork().TreatyRowRepository.GetItemsAsync(request.Search, request.SelectedCode);
        return new()
        {
            Data = items
        };
    }
}
