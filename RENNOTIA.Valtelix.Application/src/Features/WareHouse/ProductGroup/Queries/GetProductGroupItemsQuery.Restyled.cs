/*
 * Serves combo-box style product group items through MediatR. The handler takes Search and
 * SelectedCode from the inherited ComboItemParamDto and forwards them to GetItemsAsync, and
 * returns the ResultSet as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductGroup;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Queries;

public class GetProductGroupItemsQuery : ComboItemParamDto,
   IRequest<BaseCommandResponse<ResultSet<ProductGroupItemDto>>>
{
}
internal sealed class GetProductGroupItemsQueryHandler : IRequestHandler<GetProductGroupItemsQuery, BaseCommandResponse<ResultSet<ProductGroupItemDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    public GetProductGroupItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<ProductGroupItemDto>>> Handle(GetProductGroupItemsQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Only these two fields go to the repository, so any other field on the request has no
        // effect on this query.
        var data = await unitOfWork.ProductGroupRepository.GetItemsAsync(request.Search, request.SelectedCode);

        var response = new BaseCommandResponse<ResultSet<ProductGroupItemDto>>
        {
            Data = data
        };
        return response;
    }
}
