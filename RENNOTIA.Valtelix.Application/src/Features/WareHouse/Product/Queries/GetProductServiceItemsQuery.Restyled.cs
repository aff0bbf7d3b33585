/*
 * Returns service-type product items for a combo box. The query adds nothing to ComboItemParamDto,
 * and the handler passes only its search text and selected code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public class GetProductServiceItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<ProductItemDto>>>
{
    
}

internal sealed class GetProductServiceItemsQueryHandler : IRequestHandler<GetProductServiceItemsQuery, BaseCommandResponse<ResultSet<ProductItemDto>>>
{
    IUnitOfWorkContext _unitOfWorkContext;
    public GetProductServiceItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext) =>
    _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<ResultSet<ProductItemDto>>> Handle(GetProductServiceItemsQuery request, CancellationToken cancellationToken)
    {
        // No paging or group arguments are passed, so the repository receives just Search and
        // SelectedCode and decides how many items to return.
        var result = await _unitOfWorkContext.GetUnitOfWork().ProductRepository.GetServiceItemsAsync(request.Search, request.SelectedCode);
        return new()
        {
            Data = result
        };
    }
}
