/*
 * Declares a MediatR query, keyed by user code, that expects a restaurant sale model access DTO in
 * reply.
 */
namespace RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Queries
{
    using DTOs.Restaurant.SaleModel;
    using Responses;
    using MediatR;

    public class GetValidSaleModelsByUserQuery : IRequest<BaseCommandResponse<RestaurantSaleModelAccessDto>>
    {
        public int UserCode { get; set; }
    }
}
