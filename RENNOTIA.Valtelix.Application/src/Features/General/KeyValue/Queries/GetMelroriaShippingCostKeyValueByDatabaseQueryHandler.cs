/*
 * Reads the four service cost settings, from a named database when one is given, and returns them
 * as typed values in a MelroriaServiceCostKeyValueDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

internal sealed partial class GetMelroriaShippingCostKeyValueByDatabaseQueryHandler : IRequestHandler<GetMelroriaShippingCostKeyValueByDatabaseQuery, BaseCommandResponse<MelroriaServiceCostKeyValueDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public async Task<BaseCommandResponse<MelroriaServiceCostKeyValueDto>> Handle(GetMelroriaShippingCostKeyValueByDatabaseQuery request, CancellationToken cancellationToken)
    {
        // A null or empty DatabaseName uses the current unit of work; any other name goes through
        // Create with true as its second argument.
        var unitOfWork = string.IsNullOrEmpty(request.DatabaseName) ? _unitOfWorkContext.GetUnitOfWork() : _unitOfWorkContext.Create(request.DatabaseName!, true);

        // These are the service cost keys, and the result is a MelroriaServiceCostKeyValueDto, even
        // though the class is named for shipping cost.
        var productCode = await unitOfWork.KeyValueRepository.GetValueAsync("MelroriaServiceCostProductCode");
        var amount = await unitOfWork.KeyValueRepository.GetValueAsync("MelroriaServiceCostAmount");
        var isPercent = await unitOfWork.KeyValueRepository.GetValueAsync("MelroriaServiceCostIsPercent");
        var saleModelCodes = await unitOfWork.KeyValueRepository.GetValueAsync("MelroriaServiceCostSaleModelCodes");

        var response = new BaseCommandResponse<MelroriaServiceCostKeyValueDto>();
        // If IsEmpty reports a stored value as empty, ProductCode and Amount become null and
        // IsPercent becomes false. Otherwise the text is converted by ToLong, by ToDecimal, or by
        // ToInt followed by ToBool, each given -1. SaleModelCodes is passed on as raw text.
        response.Data = new()
        {
            ProductCode = productCode.IsEmpty() ? null : productCode.ToLong(-1),
            Amount = amount.IsEmpty() ? null : amount.ToDecimal(-1),
            IsPercent = !isPercent.IsEmpty() && isPercent.ToInt(-1).ToBool(),
            SaleModelCodes = saleModelCodes
        };

        return response;
    }
}
