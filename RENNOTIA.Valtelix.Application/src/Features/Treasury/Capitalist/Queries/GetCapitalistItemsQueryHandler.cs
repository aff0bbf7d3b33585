/*
 * Returns capitalist code-name items. The search text and selected code are forwarded to the
 * repository's GetItemsAsync, and its result set is wrapped in a response with no message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Queries;

internal sealed class GetCapitalistItemsQueryHandler : IRequestHandler<GetCapitalistItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCapitalistItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetCapitalistItemsQuery request, CancellationToken cancellationToken)
    {
        // Both values go through unchanged, and this handler adds no defaults or validation.
        var items = await _unitOfWorkContext.GetUnitOfWork()
            .CapitalistRepository.GetItemsAsync(request.Search, request.SelectedCode);

        return new BaseCommandResponse<ResultSet<CodeNameModel>>
        {
            Data = items
        };
    }
}
