/*
 * A MediatR request answered with a BaseCommandResponse<long>, carrying order data together with
 * four boolean flags.
 */
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands
{
    public class CreateOrderByBaseCommand : IRequest<BaseCommandResponse<long>>
    {
        public long ForecastCode { get; set; }
        /// <summary>
        /// Nullable, so callers may leave Number unset, unlike ForecastCode.
        /// </summary>
        public long? Number { get; set; }
        public decimal Qty { get; set; }
        /// <summary>
        /// The null! initializer only silences nullable warnings; the value is still null until
        /// assigned.
        /// </summary>
        public string TrackingCode { get; set; } = null!;
        public DateTime? TrackingDate { get; set; }
        public DateTime RegDate { get; set; }
        public string Name { get; set; } = null!;
        public string Summary { get; set; } = null!;
        /// <summary>
        /// Each Create flag defaults to false when not set.
        /// </summary>
        public bool CreateProductionDocument { get; set; }
        public bool CreateSuppliesDocument { get; set; }
        public bool CreateWastesDocument { get; set; }
        public bool CreateCostDocument { get; set; }
    }
}
