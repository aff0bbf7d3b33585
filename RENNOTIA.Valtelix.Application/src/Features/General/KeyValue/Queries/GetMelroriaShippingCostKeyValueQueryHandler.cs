/*
 * Looks up the ShippingCostService entry in the SefarooService section, reads its value as JSON
 * into an InvoiceChargeSettingDto, and returns the product code, default amount and editability.
 * Any failure while finding or parsing the entry is replaced by a plain Exception with a fixed
 * message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using System.Text.Json;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

internal sealed partial class GetMelroriaShippingCostKeyValueQueryHandler : IRequestHandler<GetMelroriaShippingCostKeyValueQuery, BaseCommandResponse<MelroriaShippingCostKeyValueDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public async Task<BaseCommandResponse<MelroriaShippingCostKeyValueDto>> Handle(GetMelroriaShippingCostKeyValueQuery request, CancellationToken cancellationToken)
    {
        // The section is loaded outside the try, so a failure here propagates as it is.
        var sections = await _unitOfWorkContext.GetUnitOfWork().KeyValueRepository.GetBySectionAsync("SefarooService");
        long? productCode = null;
        decimal? defaultAmount = null;
        bool? isEditable = null;
        try
        {

            // No match gives null and the next line then throws; more than one match makes
            // SingleOrDefault throw. Both cases end in the catch below.
            var item = sections.SingleOrDefault(x => x.Key == "ShippingCostService");

            // With default JsonSerializer options, property names in the stored JSON must match
            // the DTO's casing.
            var data = JsonSerializer.Deserialize<InvoiceChargeSettingDto>(item!.Value);
            productCode = data!.ProductCode;
            defaultAmount = data.Value;
            isEditable = data.IsEditable;
        }
        catch
        {
            throw new Exception("اطلاعات اضافات فاکتور درست تنظیم نشده");
        }
        var response = new BaseCommandResponse<MelroriaShippingCostKeyValueDto>();
        response.Data = new()
        {
            ProductCode = productCode.IsEmpty() ? null : productCode.ToLong(-1),
            DefaultAmount = defaultAmount.IsEmpty() ? null : defaultAmount.ToDecimal(-1),
            IsEditable = !isEditable.IsEmpty() && isEditable.ToInt(-1).ToBool(),

        };

        return response;
    }
}
