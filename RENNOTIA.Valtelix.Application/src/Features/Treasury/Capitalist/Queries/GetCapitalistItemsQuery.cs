/*
 * Supplies Capitalist entries as code and name pairs for a combo box. The query inherits Search
 * and SelectedCode from ComboItemParamDto. The handler forwards both to the repository's
 * GetItemsAsync and returns its result set unchanged inside the response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Queries;

/// <summary>
/// دریافت تنخواه داران برای کمبو
/// </summary>
public class GetCapitalistItemsQuery : ComboItemParamDto,
                                       IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    /// <summary>
    /// ثابت سازنده
    /// </summary>
    public GetCapitalistItemsQuery()
    {

    }
}

internal sealed class GetCapitalistItemsQueryHandler : IRequestHandler<GetCapitalistItemsQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetCapitalistItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetCapitalistItemsQuery request, CancellationToken cancellationToken)
    {
        // SelectedCode is passed along with the search text, so the repository receives the
        // currently chosen code together with the search.
        ResultSet<CodeNameModel> list = await _unitOfWorkContext.GetUnitOfWork().CapitalistRepository.GetItemsAsync(request.Search, request.SelectedCode);
        return new BaseCommandResponse<ResultSet<CodeNameModel>>
        {
            Data = list
        };
    }
}
