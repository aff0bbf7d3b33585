/*
 * Answers a personnel lookup. It passes the query's Search text and SelectedCode to
 * PersonnelRepository.GetItemsAsync and wraps the returned code-and-name result set in a response
 * that carries no message.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Extensions;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Queries;

internal sealed class GetPersonnelItemsQueryHandler : IRequestHandler<GetPersonnelItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetPersonnelItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext) =>
        _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetPersonnelItemsQuery request, CancellationToken cancellationToken)
    {
        // The third argument is the constant 1, not a value taken from the request.
        var list = await _unitOfWorkContext.GetUnitOfWork().PersonnelRepository.GetItemsAsync(request.Search, request.SelectedCode, 1);
        return new BaseCommandResponse<ResultSet<CodeNameModel>> { Data = list };
    }
}
