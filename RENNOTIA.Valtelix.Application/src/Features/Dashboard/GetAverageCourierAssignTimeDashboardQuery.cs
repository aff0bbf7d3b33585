/*
 * Request for average courier-assignment times as OrderingTimeDto rows; Type picks the monthly or
 * the weekly query in the handler.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Enums.Dashboard;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.Features.Dashboard;
public class GetAverageCourierAssignTimeDashboardQuery : IRequest<BaseCommandResponse<IEnumerable<OrderingTimeDto>>>
{
    public OrderingTimeType Type { get; set; }
}
