/*
 * Supplies items for a product group selection list. The query inherits ComboItemParamDto and adds
 * nothing to it. The handler passes only its Search and SelectedCode values to GetItemsAsync and
 * returns the ResultSet as Data, with no message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductGroup;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Queries;

public class GetProductGroupItemsQuery: ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<ProductGroupItemDto>>>
{

}
internal sealed class GetProductGroupItemsQueryHandler : IRequestHandler<GetProductGroupItemsQuery, BaseCommandResponse<ResultSet<ProductGroupItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetProductGroupItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<ProductGroupItemDto>>> Handle(GetProductGroupItemsQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Any other members inherited from ComboItemParamDto are not forwarded, so only the search
        // text and the selected code affect the result.
        var productGroup = await unitOfWork.ProductGroupRepository.GetItemsAsync(request.Search, request.SelectedCode);

        return new BaseCommandResponse<ResultSet<ProductGroupItemDto>>()
        {
            Data = productGroup
        };
    }
}
