using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

public class GetSelectPriceMethodForCalDiscountQuery : IRequest<BaseCommandResponse<PriceMethodForCalDiscountDto>>
{
}

internal sealed class GetSelectPriceMethodForCalDiscountQueryHandler : IRequestHandler<GetSelectPriceMethodForCalDiscountQuery, BaseCommandResponse<PriceMethodForCalDiscountDto>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;

    public GetSelectPriceMethodForCalDiscountQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<PriceMethodForCalDiscountDto>> Handle(GetSelectPriceMethodForCalDiscountQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var result = new PriceMethodForCalDiscountDto();
        string data = await unitOfWork.KeyValueRepository.GetValueAsync("PriceSelectionMethodForCalDiscount");

        // A null or empty value leaves SelectionPriceMethodology at the DTO's default. Otherwise
        // the number is cast to the enum, and the cast does not check that it is a defined member.
        if (data != null && data != "")
            result.SelectionPriceMethodology = (SelectionPriceMethodForDiscount)data.ToInt(-1);

        return BaseCommandResponse<PriceMethodForCalDiscountDto>.Success(result, "عملیات با موفقیت انجام شد");
    }
}
