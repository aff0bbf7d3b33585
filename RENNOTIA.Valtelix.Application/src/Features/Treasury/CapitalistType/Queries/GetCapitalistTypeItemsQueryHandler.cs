/*
 * Returns capitalist-type code-name items. The search text and selected code go unchanged to the
 * type repository's GetItemsAsync, and the result set is wrapped in a response with no message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalistType.Queries;

internal sealed class GetCapitalistTypeItemsQueryHandler : IRequestHandler<GetCapitalistTypeItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCapitalistTypeItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetCapitalistTypeItemsQuery request, CancellationToken cancellationToken)
    {
        // Mirrors the capitalist items handler, except that its request derives from
        // ComboParamModel rather than ComboItemParamDto.
        var items = await _unitOfWorkContext.GetUnitOfWork()
            .CapitalistTypeRepository.GetItemsAsync(request.Search, request.SelectedCode);

        return new BaseCommandResponse<ResultSet<CodeNameModel>>
        {
            Data = items
        };
    }
}
