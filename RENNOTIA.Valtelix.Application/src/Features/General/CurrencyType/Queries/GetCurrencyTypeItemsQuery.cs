/*
 * Supplies currency type items for a selection list. Search and SelectedCode, inherited from
 * ComboItemParamDto, go to the repository's GetItemsAsync, and the returned set is wrapped as
 * Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Queries;

/// <summary>
/// Bodiless declaration: the query adds no members, and all of its inputs are inherited from
/// ComboItemParamDto.
/// </summary>
public class GetCurrencyTypeItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<CurrencyTypeItemDto>>>;

internal sealed class GetCurrencyTypeItemsQueryHandler : IRequestHandler<GetCurrencyTypeItemsQuery,
    BaseCommandResponse<ResultSet<CurrencyTypeItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCurrencyTypeItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CurrencyTypeItemDto>>> Handle(GetCurrencyTypeItemsQuery request,
        CancellationToken cancellationToken)
    {
        // Both values are passed as received; any matching on Search or use of SelectedCode
        // happens inside the repository.
        ResultSet<CurrencyTypeItemDto> currencyTypes = await _unitOfWorkContext.GetUnitOfWork().CurrencyTypeRepository
            .GetItemsAsync(request.Search, request.SelectedCode);
        return new BaseCommandResponse<ResultSet<CurrencyTypeItemDto>>()
        {
            Data = currencyTypes,
        };
    }
}
