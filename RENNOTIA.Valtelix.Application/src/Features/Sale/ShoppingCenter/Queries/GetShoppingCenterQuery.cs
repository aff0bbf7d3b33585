/*
 * Sent through MediatR, the request is answered by the handler registered for it, with the detail
 * wrapped in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Queries
{
    /// <summary>
    /// Reads one shopping center by its short code.
    /// </summary>
    public class GetShoppingCenterQuery : IRequest<BaseCommandResponse<ShoppingCenterDetailDto>>
    {
        /// <summary>
        /// Code is a short, so only values from -32768 to 32767 can be requested.
        /// </summary>
        public short Code { get; set; }

    }
}
