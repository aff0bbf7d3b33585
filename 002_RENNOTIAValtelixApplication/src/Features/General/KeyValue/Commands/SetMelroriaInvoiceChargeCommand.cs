using System.Text.Json;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;
#region SetMelroriaInvoiceChargeCommand
/// <summary>
/// کلاس SetMelroriaInvoiceChargeCommand
/// </summary>
public class SetMelroriaInvoiceChargeCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// حق سرویس تعریف شده در تنظیمات ثروآرو
    /// </summary>
    public InvoiceChargeSettingDto InvoiceCharge { get; set; }
}
#endregion
#region SetMelroriaInvoiceChargeCommandHandler
/// <summary>
/// کلاس SetMelroriaInvoiceChargeCommandHandler
/// </summary>
internal sealed class SetMelroriaInvoiceChargeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    : IRequestHandler<SetMelroriaInvoiceChargeCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(SetMelroriaInvoiceChargeCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var list = await unitOfWork.KeyValueRepository.GetBySectionAsync("SefarooService");
        // The key must already exist exactly once in section SefarooService. A missing key or a
        // duplicate key makes this line throw before anything is written.
        var item = JsonSerializer.Deserialize<InvoiceChargeSettingDto>(list.SingleOrDefault(x => x.Key == request.InvoiceCharge.Key).Value);
        // NameInFactor and ProductName always come from the stored entry, so callers cannot change
        // them; every other field is replaced by the request.
        request.InvoiceCharge.NameInFactor = item.NameInFactor;
        request.InvoiceCharge.ProductName = item.ProductName;

        // The whole DTO overwrites the entry under the same key and section.
        await unitOfWork.KeyValueRepository.SetKeyValueAsync(request.InvoiceCharge.Key, JsonSerializer.Serialize(request.InvoiceCharge), "SefarooService");

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("تنظیمات انجام شد")
        };
    }
}
#endregion
