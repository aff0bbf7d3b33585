/*
 * Declares the lite product list query: FilterModel's filter, sort and paging plus an optional
 * group code that may be left null.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public class GetAllProductLiteQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ProductLiteDto>>>
{
    public long? GroupCode { get; set; }
}
