using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

/// <summary>
/// Paged combo items for products. Search, SelectedCode and PageNo come from
/// PagingComboItemParamDto.
/// </summary>
public class GetProductItemsQuery : PagingComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<ProductItemDto>>>
{
    public long? Code { get; set; }
    public string? Id { get; set; }
    public long? GroupCode { get; set; }
    public long? StoreCode { get; set; }
}
