/*
 * Carries the input for creating an order from a forecast: the forecast code, quantity and
 * registration date, an optional number, optional tracking and text fields, and four independent
 * boolean flags named for production, supplies, wastes and cost documents.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands
{
    public class CreateOrderByBaseCommand : IRequest<BaseCommandResponse<long>>
    {
        public long ForecastCode { get; set; }
        /// <summary>
        /// Nullable, unlike ForecastCode, so a caller may leave it unset.
        /// </summary>
        public long? Number { get; set; }
        public decimal Qty { get; set; }
        public string? TrackingCode { get; set; }
        public DateTime? TrackingDate { get; set; }

        public DateTime RegDate { get; set; }
        
        public string? Name { get; set; }
        public string? Summary { get; set; }

        public bool CreateProductionDocument { get; set; }
        public bool CreateSuppliesDocument { get; set; }
        public bool CreateWastesDocument { get; set; }
        public bool CreateCostDocument { get; set; }

    }
}
