/*
 * Fetches the full guild list as code-name pairs: the query has no parameters, so the handler
 * always calls the extended repository's GetGuildItemsAsync with no filter and wraps the returned
 * result set in a response with only Data set.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Common;

public class GetGuildItemsQuery : IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
}

internal sealed class GetGuildItemsQueryHandler : IRequestHandler<GetGuildItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetGuildItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetGuildItemsQuery request, CancellationToken cancellationToken)
    {
        var result = await _unitOfWorkContext.GetUnitOfWork().ExtendedRepository.GetGuildItemsAsync();
        return new() { Data = result };
    }
}
