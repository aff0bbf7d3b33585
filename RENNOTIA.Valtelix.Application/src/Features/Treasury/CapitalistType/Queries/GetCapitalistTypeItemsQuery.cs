/*
 * Supplies Capitalist types as code and name pairs for a combo box. The query takes Search and
 * SelectedCode from ComboParamModel. The handler forwards both to the type repository's
 * GetItemsAsync and returns its result set unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalistType.Queries;

/// <summary>
/// گرفتن انواع تنخواه داران برای کمبو
/// </summary>
public sealed class GetCapitalistTypeItemsQuery : ComboParamModel,
                                          IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    /// <summary>
    /// ثابت سازنده
    /// </summary>
    public GetCapitalistTypeItemsQuery()
    {

    }
}

internal sealed class GetCapitalistTypeItemsQueryHandler : IRequestHandler<GetCapitalistTypeItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetCapitalistTypeItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetCapitalistTypeItemsQuery request, CancellationToken cancellationToken)
    {
        // No filtering happens here; the repository alone decides which types match the search and
        // how the selected code is treated.
        ResultSet<CodeNameModel> dto = await _unitOfWorkContext.GetUnitOfWork().CapitalistTypeRepository.GetItemsAsync(request.Search, request.SelectedCode);
        return new BaseCommandResponse<ResultSet<CodeNameModel>>
        {
            Data = dto
        };
    }
}
