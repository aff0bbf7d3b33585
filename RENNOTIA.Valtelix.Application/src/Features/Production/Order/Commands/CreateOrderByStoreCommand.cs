/*
 * Request that carries a collection of OrderByStoreParamDto items and is answered through MediatR
 * with a BaseCommandResponse holding a bool.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Responses;
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

    public class CreateOrderByStoreCommand : IRequest<BaseCommandResponse<bool>>
    {
        public IEnumerable<OrderByStoreParamDto> Items { get; set; }
    }
