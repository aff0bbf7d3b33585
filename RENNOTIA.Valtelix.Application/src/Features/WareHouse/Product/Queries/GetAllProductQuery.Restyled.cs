/*
 * Defines the full product-list query and its handler. The handler passes every request field to
 * the repository in one call, then rewrites empty tracking states to "0" on each returned row. The
 * query inherits filter, sort and paging from FilterModel and adds optional store, group,
 * field-selection and thumbnail options.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System.Linq.Expressions;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public class GetAllProductQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ProductDto>>>
{
    /// <summary>
    /// Defaults to false, so thumbnails are requested only when a caller opts in.
    /// </summary>
    public bool LoadPicThumb { get; set; } = false;
    public string? Fields { get; set; }
    public long? StoreCode { get; set; }
    public long? GroupCode { get; set; }
    public string? SelectionCriteria { get; set; }
}

internal sealed class GetAllProductQueryHandler : IRequestHandler<GetAllProductQuery, BaseCommandResponse<ResultSet<ProductDto>>>
{
    IUnitOfWorkContext _unitOfWorkContext;
    public GetAllProductQueryHandler(IUnitOfWorkContext unitOfWorkContext) =>
    _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<ResultSet<ProductDto>>> Handle(GetAllProductQuery request, CancellationToken cancellationToken)
    {
        // StoreCode and GroupCode stay null when not given and are forwarded unchanged, along with
        // Fields and SelectionCriteria.
        var result = await _unitOfWorkContext.GetUnitOfWork().ProductRepository.GetAllAsync(request.LoadPicThumb, request.StoreCode, request.GroupCode, request.Filter, request.Sort, request.PageNo, request.Fields, request.SelectionCriteria);
        foreach (var item in result.Result)
        {
            // Same normalization as the lite list: an empty TrackingStates is replaced with "0" on
            // the returned rows before the response is built.
            if (item.TrackingStates.IsEmpty())
                item.TrackingStates = "0";
        }
        return new()
        {
            Data = result
        };
    }
}
