/*
 * Product combo-box data is served through MediatR. The query object carries filter and paging
 * values. Its handler gets a unit of work from the injected context, hands every filter to the
 * product repository in one call and wraps the returned result set in a response. The handler
 * keeps no state of its own besides that context.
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
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

/// <summary>
/// Paged combo-box items for products. It filters by code, ID, group, store and search text, and
/// keeps the selected code.
/// </summary>
public class GetProductItemsQuery : PagingComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<ProductItemDto>>>
{
    public long? Code { get; set; }
    public string Id { get; set; }
    public long? GroupCode { get; set; }
    public long? StoreCode { get; set; }
}

internal sealed class GetProductItemsQueryHandler : IRequestHandler<GetProductItemsQuery, BaseCommandResponse<ResultSet<ProductItemDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetProductItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<ResultSet<ProductItemDto>>> Handle(GetProductItemsQuery request, CancellationToken cancellationToken)
    {
        // The unit of work is fetched on each call rather than kept in a field, so every request
        // uses whatever the context supplies at that moment.
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The argument order must match GetItemsAsync, with Id last.
        var src = await unitOfWork.ProductRepository.GetItemsAsync(request.Code, request.GroupCode, request.StoreCode, request.Search, request.SelectedCode, request.PageNo, request.Id);
        // Only Data is filled, and the other response members keep their defaults. Whatever the
        // repository returns, null included, is passed on as is.
        return new BaseCommandResponse<ResultSet<ProductItemDto>> { Data = src };
    }
}
