/*
 * Defines a MediatR request that carries optional invoice-header criteria and inherited paging,
 * and the handler that answers it. The handler forwards the criteria to the base factor repository
 * of the unit of work and wraps the returned result set in a response. The handler's only state is
 * the injected context, and it asks that context for the unit of work again on every call.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShopInvoice;
using RENNOTIA.Valtelix.Application.Enums.Sale;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Queries
{
    /// <summary>
    /// Paged, filtered invoice header list; every criterion is optional and null leaves that filter
    /// open.
    /// </summary>
    public class GetAllShopInvoiceQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ShopInvoiceHeaderDto>>>
    {
        /// <summary>
        /// Three states are possible here: true, false, or null, and the value is sent to the
        /// repository as it stands.
        /// </summary>
        public bool? HasAccDocument { get; set; }
        /// <summary>
        /// FromDate and ToDate go through unchanged, and nothing here checks that FromDate comes
        /// before ToDate.
        /// </summary>
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public int? IssuerUserCode { get; set; }
        /// <summary>
        /// A missing sale system is sent to the repository as ShopSystemType.None.
        /// </summary>
        public ShopSystemType? SaleSystem { get; set; }
    }

    internal sealed class GetAllShopInvoiceQueryHandler : IRequestHandler<GetAllShopInvoiceQuery, BaseCommandResponse<ResultSet<ShopInvoiceHeaderDto>>>
    {
        /// <summary>
        /// This field is set only in the constructor, and Handle reads it on each request.
        /// </summary>
        private IUnitOfWorkContext _unitOfWorkContext;

        public GetAllShopInvoiceQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        /// <summary>
        /// Paging, sort and free filter come from FilterModel and are passed through unchanged.
        /// </summary>
        public async Task<BaseCommandResponse<ResultSet<ShopInvoiceHeaderDto>>> Handle(GetAllShopInvoiceQuery request, CancellationToken cancellationToken)
        {
            // SaleSystem is the only criterion that is converted. Every other value keeps its
            // null, so the repository sees exactly what the caller left out. The repository call
            // is awaited before the response is built, so an exception from it leaves Handle
            // without any response.
            var data = await _unitOfWorkContext.GetUnitOfWork().BaseFactorRepository.GetAllShopInvoiceAsync(  saleSystem:           request.SaleSystem.GetValueOrDefault(ShopSystemType.None),
                                                                                                               issuerUserCode:         request.IssuerUserCode,
                                                                                                               fromDate:               request.FromDate,
                                                                                                               toDate:                 request.ToDate,
                                                                                                               hasAccDocument:         request.HasAccDocument,
                                                                                                               filter:                 request.Filter,
                                                                                                               sort:                   request.Sort,
                                                                                                               pageNo:                 request.PageNo);

            // Only Data is assigned, and the repository's result, including a null one, is placed
            // in it unchanged.
            return new BaseCommandResponse<ResultSet<ShopInvoiceHeaderDto>>
            {
                Data = data
            };
        }
    }
}
