/*
 * Handles GetScaleProductByBarcodeQuery by handing the barcode to the scale repository and
 * returning whatever sequence it yields.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Scale;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Queries;
internal sealed class GetScaleProductByBarcodeQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetScaleProductByBarcodeQuery, BaseCommandResponse<IEnumerable<ProductScaleDto>>>
{
    private IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    public async Task<BaseCommandResponse<IEnumerable<ProductScaleDto>>> Handle(GetScaleProductByBarcodeQuery request, CancellationToken cancellationToken)
    {
        // The barcode is passed on untrimmed and unchecked, so a null or empty value reaches the
        // repository as is.
        var data = await _unitOfWorkContext.GetUnitOfWork().ScaleRepository.GetScaleProductByBarcodeAsync(request.Barcode);
        return new BaseCommandResponse<IEnumerable<ProductScaleDto>>()
        {
            Data = data
        };
    }
}
