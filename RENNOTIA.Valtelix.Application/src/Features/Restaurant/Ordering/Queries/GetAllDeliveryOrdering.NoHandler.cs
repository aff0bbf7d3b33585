/*
 * Defines a MediatR query for delivery orders. MediatR routes it to a handler that returns a
 * BaseCommandResponse wrapping a ResultSet of DeliveryOrderingDto. It carries the filter fields
 * inherited from FilterModel, plus optional dates, hour strings and status flags.
 */
using System;
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries
{
    public class GetAllDeliveryOrdering : FilterModel, IRequest<BaseCommandResponse<ResultSet<DeliveryOrderingDto>>>
    {
        public DateTime? Date { get;  set; }

        public DateTime? FromDate { get; set; }
        /// <summary>
        /// The hours are kept as plain strings, separate from the nullable dates.
        /// </summary>
        public string FromHour { get; set; }
        public DateTime? ToDate { get; set; }
        public string ToHour { get; set; }

        public bool? IsSettle { get; set; }
        public bool? IsCanceled { get; set; }
        public bool? IsReserve { get; set; }
    }
}
