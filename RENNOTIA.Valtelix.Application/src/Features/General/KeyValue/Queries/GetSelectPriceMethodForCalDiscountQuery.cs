/*
 * Reads the discount price-selection method from the "Public" setting
 * "PriceSelectionMethodForCalDiscount" and returns it in a PriceMethodForCalDiscountDto, wrapped
 * as a success response on every path that completes.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

public class GetSelectPriceMethodForCalDiscountQuery : IRequest<BaseCommandResponse<PriceMethodForCalDiscountDto>>
{
    
}

internal sealed partial class GetSelectPriceMethodForCalDiscountQueryHandler : IRequestHandler<GetSelectPriceMethodForCalDiscountQuery, BaseCommandResponse<PriceMethodForCalDiscountDto>>
{

    public async Task<BaseCommandResponse<PriceMethodForCalDiscountDto>> Handle(GetSelectPriceMethodForCalDiscountQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        var result= new PriceMethodForCalDiscountDto();
        string? methodPrice = await unitOfWork.KeyValueRepository.GetValueAsync("PriceSelectionMethodForCalDiscount", "Public");
        // A missing or empty setting skips the assignment, so the DTO keeps whatever
        // SelectionPriceMethodology value it is constructed with.
        if (methodPrice != null && methodPrice!= "")
        {
            // The integer is cast straight to the enum, and C# does not check that it names a
            // defined member.
            result.SelectionPriceMethodology =(SelectionPriceMethodForDiscount) methodPrice.ToInt(-1);
        }
        return BaseCommandResponse<PriceMethodForCalDiscountDto>.Success(result);
    }
}
