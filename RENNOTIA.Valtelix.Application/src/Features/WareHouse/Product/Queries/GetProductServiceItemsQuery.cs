/*
 * Service-product combo-box items are fetched through MediatR. The query adds no members of its
 * own and reuses the search text and selected code from its base type. Its handler hands both of
 * these to the product repository's service lookup, with no paging and no group or store filters.
 */
using AutoMapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using Microsoft.Extensions.Configuration;
using System.Threading;
using System.Threading.Tasks;
using RENNOTIA.Valtelix.Application.DTOs;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

/// <summary>
/// Combo-box items limited to service products. Only the search text and selected code are used.
/// </summary>
public class GetProductServiceItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<ProductItemDto>>>
{
}

internal sealed class GetProductServiceItemsQueryHandler : IRequestHandler<GetProductServiceItemsQuery, BaseCommandResponse<ResultSet<ProductItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetProductServiceItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<ResultSet<ProductItemDto>>> Handle(GetProductServiceItemsQuery request, CancellationToken cancellationToken)
    {
        // A unit of work is taken from the context on each request instead of being stored by the
        // handler.
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The selected code is passed on together with the search text.
        var src = await unitOfWork.ProductRepository.GetServiceItemsAsync(request.Search, request.SelectedCode);
        // Only Data is set, and the repository's result set is returned without change.
        return new BaseCommandResponse<ResultSet<ProductItemDto>> { Data = src };
    }
}
