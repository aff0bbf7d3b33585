/*
 * Declares a query tagged Cached(3600) for a menu's product prices, keyed by a nullable Code,
 * returning a plain sequence rather than a paged result set.
 */
using System.Collections.Generic;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Attribute;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries;
[Cached(3600)]
public class GetMenuProductsDataQuery : IRequest<BaseCommandResponse<IEnumerable<MenuProductPriceDto>>>
{
    public short? Code { get; set; }
}
