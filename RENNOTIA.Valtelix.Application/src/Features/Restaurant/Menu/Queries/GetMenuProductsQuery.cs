/*
 * Declares a MediatR request answered with a list of priced menu products, carrying an optional
 * short Code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Menu.Queries;

public class GetMenuProductsQuery: IRequest<BaseCommandResponse<IEnumerable<MenuProductPriceDto>>>
{
    public short? Code { get; set; }
}
