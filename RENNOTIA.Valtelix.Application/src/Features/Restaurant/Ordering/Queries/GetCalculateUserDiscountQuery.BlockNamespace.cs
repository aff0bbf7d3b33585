/*
 * Declares the request for calculating a user's discount on an order. The mediator answers it with
 * a command response wrapping invoice header and detail parameters.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering.Params;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Enums.General;
using RENNOTIA.Valtelix.Application.Enums.ValueAdded;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.Service.CounterParty.Queries;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System.Collections.Concurrent;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries
{
    public class GetCalculateUserDiscountQuery : IRequest<BaseCommandResponse<FactorAndDetailItemsParamDto>>
    {
        /// <summary>
        /// The order creation data whose discount is to be computed.
        /// </summary>
        public CreateOrderingDataDto Order { get; set; }
    }
}
