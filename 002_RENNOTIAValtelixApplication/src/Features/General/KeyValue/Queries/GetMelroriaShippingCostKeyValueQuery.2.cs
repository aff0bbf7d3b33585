using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

/// <summary>
/// Reads the shipping cost defaults from the current database only.
/// </summary>
public class GetMelroriaShippingCostKeyValueQuery : IRequest<BaseCommandResponse<MelroriaShippingCostKeyValueDto>>
{
    
}

internal sealed class GetMelroriaShippingCostKeyValueQueryHandler : IRequestHandler<GetMelroriaShippingCostKeyValueQuery, BaseCommandResponse<MelroriaShippingCostKeyValueDto>>
{
    IUnitOfWorkContext _unitOfWorkContext { get; }
    public GetMelroriaShippingCostKeyValueQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    /// <summary>
    /// Uses the MelroriaShippingCost* keys, which are separate from the service cost keys.
    /// </summary>
    public async Task<BaseCommandResponse<MelroriaShippingCostKeyValueDto>> Handle(GetMelroriaShippingCostKeyValueQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        string productCode = await unitOfWork.KeyValueRepository.GetValueAsync("MelroriaShippingCostProductCode", "Public");

        string amount= await unitOfWork.KeyValueRepository.GetValueAsync("MelroriaShippingCostAmount", "Public");
        string isEditable= await unitOfWork.KeyValueRepository.GetValueAsync("MelroriaShippingCostIsEditable", "Public");
        var res=new BaseCommandResponse<MelroriaShippingCostKeyValueDto>()
        {
            Data = new MelroriaShippingCostKeyValueDto()
            {
                ProductCode = productCode.IsEmpty()? null : productCode.ToLong(-1),
                DefaultAmount = amount.IsEmpty()? null : amount.ToDecimal(-1),
                IsEditable = isEditable.IsEmpty()? false : isEditable.ToInt(-1).ToBool(false),
            }
        };
        return res;
    }
}
