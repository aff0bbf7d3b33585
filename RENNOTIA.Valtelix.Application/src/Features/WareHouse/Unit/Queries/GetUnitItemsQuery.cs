/*
 * Returns UnitItemsDto entries. The query adds an optional ProductCode to the Search and
 * SelectedCode it inherits from ComboItemParamDto. The handler passes these three values to the
 * unit repository's GetItemsAsync, always with null as the fourth argument, and wraps the
 * ResultSet in a response without a message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Unit;
using RENNOTIA.Valtelix.Application.Responses;

using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Queries;

public class GetUnitItemsQuery : ComboItemParamDto
                               , IRequest<BaseCommandResponse<ResultSet<UnitItemsDto>>>
{
    /// <summary>
    /// Nullable, so a request without a product reaches GetItemsAsync as null rather than as 0.
    /// </summary>
    public long? ProductCode { get; set; }
}


internal sealed class GetUnitItemsQueryHandler : IRequestHandler<GetUnitItemsQuery, BaseCommandResponse<ResultSet<UnitItemsDto>>>
{
    #region Field And Ctor
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetUnitItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    } 
    #endregion

    public async Task<BaseCommandResponse<ResultSet<UnitItemsDto>>> Handle(GetUnitItemsQuery request, CancellationToken cancellationToken)
    {
        var data = await _unitOfWorkContext.GetUnitOfWork().UnitRepository.GetItemsAsync(request.ProductCode, request.Search, request.SelectedCode, null);
        return new BaseCommandResponse<ResultSet<UnitItemsDto>>
        {
            Data = data,
        };
    }
}
