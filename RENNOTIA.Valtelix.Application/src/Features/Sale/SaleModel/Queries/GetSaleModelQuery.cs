/*
 * Requests one sale model by its code; the handler's Handle, in its other partial part, loads the
 * model and fills its default payment.
 */
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
namespace RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Queries
{
    using Contracts.IRepositories;
    using Responses;
    using MediatR;
    using System;
    using DTOs.Sale.SaleModel;

    public class GetSaleModelQuery : IRequest<BaseCommandResponse<SaleModelDto>>
    {
        /// <summary>
        /// The same code keys both the repository lookup and the default payment query.
        /// </summary>
        public short Code { get; set; }
    }

    internal sealed partial class GetSaleModelQueryHandler : IRequestHandler<GetSaleModelQuery, BaseCommandResponse<SaleModelDto>>
    {
    }
}
