namespace RENNOTIA.Valtelix.Application.Features.Restaurant.PointOfSale.Queries
{
    using MediatR;
    using RENNOTIA.Valtelix.Application.DTOs;
    using RENNOTIA.Valtelix.Application.Responses;

    /// <summary>
    /// GetPointOfSaleItemsQuery
    /// </summary>
    public class GetPointOfSaleItemsQuery : ComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<ShortCodeNameDto>>>
    {
    }
}
