using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductGroup;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Queries;

/// <summary>
/// Combo-box lookup built on ComboItemParamDto. It adds no fields of its own.
/// </summary>
public class GetProductGroupItemsQuery : ComboItemParamDto,
   IRequest<BaseCommandResponse<ResultSet<ProductGroupItemDto>>>
{
}
