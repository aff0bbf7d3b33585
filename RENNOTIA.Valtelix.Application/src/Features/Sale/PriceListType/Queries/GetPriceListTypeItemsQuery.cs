/*
 * Parameterless request for price-list type items, answered as a ResultSet wrapped in a command
 * response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Sale.PriceListType;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.PriceListType.Queries;
public class GetPriceListTypeItemsQuery : IRequest<BaseCommandResponse<ResultSet<PriceListTypeItemDto>>>
{

}
