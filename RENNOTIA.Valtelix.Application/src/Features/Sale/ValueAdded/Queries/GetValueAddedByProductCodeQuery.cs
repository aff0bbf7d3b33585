/*
 * Lists value-added tax entries for products as of an invoice date, optionally narrowed by
 * document type code and product code. The handler forwards the three values to the value-added
 * tax repository of the current unit of work and wraps the result in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ValueAddedTax;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ValueAdded.Queries
{
    public class GetValueAddedByProductCodeQuery : IRequest<BaseCommandResponse<IEnumerable<ValueAddedTaxProductDto>>>
    {
        /// <summary>
        /// All three filters are nullable. The handler substitutes a value only for a missing date
        /// and passes the two codes through even when they are null.
        /// </summary>
        public long? ProductCode { get; set; }
        public long? DocumentTypeCode { get; set; }
        public DateTime? FactorDate { get; set; }
    }

    internal sealed class GetValueAddedByProductCodeQueryHandler :
        IRequestHandler<GetValueAddedByProductCodeQuery, BaseCommandResponse<IEnumerable<ValueAddedTaxProductDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetValueAddedByProductCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<IEnumerable<ValueAddedTaxProductDto>>> Handle(GetValueAddedByProductCodeQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // A missing FactorDate becomes DateTime.Now, which is the server's local current time,
            // including the time of day.
            var data = await unitOfWork.ValueAddedTaxRepository.GetProductsAsync(request.FactorDate ?? DateTime.Now, request.DocumentTypeCode, request.ProductCode);
            return new BaseCommandResponse<IEnumerable<ValueAddedTaxProductDto>>()
            {
                Data = data,
            };
        }
    }
}
