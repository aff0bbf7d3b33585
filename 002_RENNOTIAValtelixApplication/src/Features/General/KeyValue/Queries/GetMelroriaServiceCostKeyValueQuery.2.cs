using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

/// <summary>
/// Takes no parameters, so the settings are always read from the current database.
/// </summary>
public class GetMelroriaServiceCostKeyValueQuery :IRequest<BaseCommandResponse<MelroriaServiceCostKeyValueDto>>
{
    
}

internal sealed class GetMelroriaServiceCostKeyValueQueryHandler : IRequestHandler<GetMelroriaServiceCostKeyValueQuery, BaseCommandResponse<MelroriaServiceCostKeyValueDto>>
{
    IUnitOfWorkContext _unitOfWorkContext { get; }
    public GetMelroriaServiceCostKeyValueQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    /// <summary>
    /// Builds the service cost settings from four separate keys in the "Public" section.
    /// </summary>
    public async Task<BaseCommandResponse<MelroriaServiceCostKeyValueDto>> Handle(GetMelroriaServiceCostKeyValueQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        string productCode = await unitOfWork.KeyValueRepository.GetValueAsync("MelroriaServiceCostProductCode", "Public");
        string amount= await unitOfWork.KeyValueRepository.GetValueAsync("MelroriaServiceCostAmount", "Public");
        string isPercent= await unitOfWork.KeyValueRepository.GetValueAsync("MelroriaServiceCostIsPercent", "Public");
        string saleModelCodes = await unitOfWork.KeyValueRepository.GetValueAsync("MelroriaServiceCostSaleModelCodes", "Public");

        var res=new BaseCommandResponse<MelroriaServiceCostKeyValueDto>()
        {
            Data = new MelroriaServiceCostKeyValueDto()
            {
                ProductCode = productCode.IsEmpty()? null : productCode.ToLong(-1),
                IsPercent = isPercent.IsEmpty()? false : isPercent.ToInt(-1).ToBool(false),
                Amount = amount.IsEmpty() ? null : amount.ToDecimal( -1),
                SaleModelCodes= saleModelCodes
            }
        };
        return res;
    }
}
