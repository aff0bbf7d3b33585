/*
 * Serves modifiers as code/name items for a paged selection list. The query inherits search text,
 * selected code and page number from PagingComboItemParamDto, and the handler forwards all three
 * to the modifier repository and returns the resulting ResultSet.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DataBase.Entities.WareHouse;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Modifier;
using RENNOTIA.Valtelix.Application.Handlers.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Modifier.Queries;

public class GetModifierItemsQuery : PagingComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>;

internal sealed class GetModifierItemsQueryHandler : IRequestHandler<GetModifierItemsQuery,
    BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetModifierItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }


    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetModifierItemsQuery request,
        CancellationToken cancellationToken)
    {
        // The arguments go in the order search, selected code, page number; matching and paging
        // are done by the repository.
        var data =
            await _unitOfWorkContext.GetUnitOfWork().ModifierRepository.GetItemsAsync(request.Search,
                request.SelectedCode,
                request.PageNo);

        return new BaseCommandResponse<ResultSet<CodeNameModel>>
        {
            Data = data
        };
    }
}
