/*
 * Looks up scale products by barcode. The handler passes the barcode string to
 * ScaleRepository.GetScaleProductByBarcodeAsync and returns the resulting sequence of
 * ProductScaleDto inside a BaseCommandResponse.
 */
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Queries
{
    using Contracts.IRepositories;
    using DTOs.Sale.Scale;
    using Responses;
    using MediatR;
    using System.Collections.Generic;

    public class GetScaleProductByBarcodeQuery : IRequest<BaseCommandResponse<IEnumerable<ProductScaleDto>>>
    {
        /// <summary>
        /// Passed to the repository as given, including null or empty strings, because the handler
        /// does not check it.
        /// </summary>
        public string Barcode { get; set; }
    }

    internal sealed class GetScaleProductByBarcodeQueryHandler : IRequestHandler<GetScaleProductByBarcodeQuery, BaseCommandResponse<IEnumerable<ProductScaleDto>>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;
        public GetScaleProductByBarcodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<IEnumerable<ProductScaleDto>>> Handle(GetScaleProductByBarcodeQuery request, CancellationToken cancellationToken)
        {
            var uow = _unitOfWorkContext.GetUnitOfWork();

            // The result is a sequence, so one barcode can yield zero, one or several entries.
            var entity = await uow.ScaleRepository.GetScaleProductByBarcodeAsync(request.Barcode);

            return new BaseCommandResponse<IEnumerable<ProductScaleDto>> { Data = entity };
        }
    }
}
