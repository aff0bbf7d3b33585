/*
 * Request to look up scale products by a barcode string, answered with a sequence of
 * ProductScaleDto.
 */
using MediatR;

using RENNOTIA.Valtelix.Application.DTOs.Sale.Scale;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Scale.Queries;
public class GetScaleProductByBarcodeQuery : IRequest<BaseCommandResponse<IEnumerable<ProductScaleDto>>>
{
    public string Barcode { get; set; }
}
