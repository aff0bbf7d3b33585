/*
 * Answers the personnel lookup query by passing the request's Search and SelectedCode to the
 * repository's GetItemsAsync. It wraps the code-and-name result set in a response with no message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Queries;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Queries;

internal sealed class GetPersonnelItemsQueryHandler : IRequestHandler<GetPersonnelItemsQuery,
    BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetPersonnelItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this._unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetPersonnelItemsQuery request, CancellationToken cancellationToken)
    {
        // The third argument is fixed at 1 on every call, so this query offers no way to change
        // it.
        ResultSet<CodeNameModel> result = await _unitOfWorkContext.GetUnitOfWork().PersonnelRepository.GetItemsAsync(request.Search, request.SelectedCode, 1);
        return new BaseCommandResponse<ResultSet<CodeNameModel>>()
        {
            Data = result
        };
    }
}
