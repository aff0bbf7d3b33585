/*
 * Supplies currency type items for a selection list. The Search text and SelectedCode inherited
 * from ComboItemParamDto go to the repository's GetItemsAsync, and the resulting set is returned
 * in a response.
 */
using System.Collections.Concurrent;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Queries;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Queries;

public class GetCurrencyTypeItemsQuery :
    ComboItemParamDto,
    IRequest<BaseCommandResponse<ResultSet<CurrencyTypeItemDto>>>
{
}

internal sealed class GetCurrencyTypeItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext) :
    IRequestHandler<GetCurrencyTypeItemsQuery, BaseCommandResponse<ResultSet<CurrencyTypeItemDto>>>
{
    public async Task<BaseCommandResponse<ResultSet<CurrencyTypeItemDto>>> Handle(GetCurrencyTypeItemsQuery request,
        CancellationToken cancellationToken)
    {
        // Both values pass through unchecked, so an empty Search or an unset SelectedCode is left
        // to the repository to interpret.
        var resultSet =
            await unitOfWorkContext.GetUnitOfWork().CurrencyTypeRepository.GetItemsAsync(request.Search, request.SelectedCode);

        return new BaseCommandResponse<ResultSet<CurrencyTypeItemDto>>
        {
            Data = resultSet
        };
    }
}
