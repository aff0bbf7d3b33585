/*
 * Serves correspondent-group lookup items through MediatR. The handler takes the current unit of
 * work from the injected context, asks its correspondent-group repository for items matching the
 * search text, and returns that result set unchanged as the response's Data.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Queries;

internal sealed class GetCorrespondentGroupItemsQueryHandler : IRequestHandler<GetCorrespondentGroupItemsQuery
    , BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCorrespondentGroupItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    /// <summary>
    /// cancellationToken is not passed on, so cancelling the request does not stop the repository
    /// call once it has started.
    /// </summary>
    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetCorrespondentGroupItemsQuery request,
        CancellationToken cancellationToken)
    {
        // SelectedCode is passed next to the search text so the repository can return the
        // currently chosen item along with the matches.
        var list = await _unitOfWorkContext.GetUnitOfWork().CorrespondentGroupRepository
            .GetItemsAsync(request.Search, request.SelectedCode);

        // The list is not checked or filtered, so an empty or null result goes back as is, with no
        // error set.
        return new BaseCommandResponse<ResultSet<CodeNameModel>> { Data = list };
    }
}
