using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

/// <summary>
/// A null or empty DatabaseName reads from the current database. Any other value reads the named
/// one.
/// </summary>
public class GetMelroriaShippingCostKeyValueByDatabaseQuery : IRequest<BaseCommandResponse<MelroriaServiceCostKeyValueDto>>
{
    public string? DatabaseName { get; set; }
}

internal sealed class GetMelroriaShippingCostKeyValueByDatabaseQueryHandler : IRequestHandler<GetMelroriaShippingCostKeyValueByDatabaseQuery, BaseCommandResponse<MelroriaServiceCostKeyValueDto>>
{
    IUnitOfWorkContext _unitOfWorkContext { get; }
    public GetMelroriaShippingCostKeyValueByDatabaseQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    /// <summary>
    /// Despite the class name, this reads the MelroriaServiceCost* keys, the same ones
    /// GetMelroriaServiceCostKeyValueQuery reads, and returns the same DTO type.
    /// </summary>
    public async Task<BaseCommandResponse<MelroriaServiceCostKeyValueDto>> Handle(GetMelroriaShippingCostKeyValueByDatabaseQuery request, CancellationToken cancellationToken)
    {
        // The second argument to Create is passed as true. Only a non-empty DatabaseName reaches
        // this call.
        var unitOfWork = string.IsNullOrEmpty(request.DatabaseName) ? _unitOfWorkContext.GetUnitOfWork() : _unitOfWorkContext.Create(request.DatabaseName, true);

        string productCode = await unitOfWork.KeyValueRepository.GetValueAsync("MelroriaServiceCostProductCode", "Public");
        string amount = await unitOfWork.KeyValueRepository.GetValueAsync("MelroriaServiceCostAmount", "Public");
        string isPercent = await unitOfWork.KeyValueRepository.GetValueAsync("MelroriaServiceCostIsPercent", "Public");
        string saleModelCodes = await unitOfWork.KeyValueRepository.GetValueAsync("MelroriaServiceCostSaleModelCodes", "Public");

        var res = new BaseCommandResponse<MelroriaServiceCostKeyValueDto>()
        {
            Data = new MelroriaServiceCostKeyValueDto()
            {
                ProductCode = productCode.IsEmpty() ? null : productCode.ToLong(-1),
                IsPercent = isPercent.IsEmpty() ? false : isPercent.ToInt(-1).ToBool(false),
                Amount = amount.IsEmpty() ? null : amount.ToDecimal(-1),
                SaleModelCodes= saleModelCodes
            }
        };
        return res;
    }
}
