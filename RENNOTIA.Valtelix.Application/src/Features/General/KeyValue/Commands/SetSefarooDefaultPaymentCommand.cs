/*
 * Stores one default payment setting per sale model. The handler builds a key from the sale model
 * code and passes "DefaultPayment" as the third argument. It stores either the JSON-serialized DTO
 * or a JSON empty string when no payment code is chosen, then returns a translated success
 * response.
 */
using System.Text.Json;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;
#region SetSefarooDefaultPaymentCommand
/// <summary>
/// کلاس SetSefarooDefaultPaymentCommand
/// </summary>
public class SetSefarooDefaultPaymentCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Payment must not be null, because the handler reads its Code and SaleModelCode directly.
    /// </summary>
    public SaleModelDefaultPaymentDto Payment { get; set; }
}
#endregion

#region SetSefarooDefaultPaymentCommandHandler
/// <summary>
/// کلاس SetSefarooDefaultPaymentCommandHandler
/// </summary>
internal sealed class SetSefarooDefaultPaymentCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    : IRequestHandler<SetSefarooDefaultPaymentCommand, BaseCommandResponse<bool>>
{
    /// <summary>
    /// تنظیم مقادیر پیش‌فرض پرداخت برای یک تعریف تعیین قیمت فروش
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    public async Task<BaseCommandResponse<bool>> Handle(SetSefarooDefaultPaymentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // Null and -1 both mean no payment is selected. JsonSerializer.Serialize("") yields two
        // quote characters, so the key is kept with that value rather than being removed. For
        // example, SaleModelCode 5 with Code -1 writes the text "" under
        // SefarooDefaultPaymentSl_5.
        if (request.Payment.Code == null || request.Payment.Code == -1)
            await unitOfWork.KeyValueRepository.SetKeyValueAsync($"SefarooDefaultPaymentSl_{request.Payment.SaleModelCode}",
                JsonSerializer.Serialize(""), "DefaultPayment");
        else
            await unitOfWork.KeyValueRepository.SetKeyValueAsync($"SefarooDefaultPaymentSl_{request.Payment.SaleModelCode}",
                JsonSerializer.Serialize(request.Payment), "DefaultPayment");

        // Data is true on both branches, whichever value was stored.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("تنظیمات انجام شد")
        };
    }
}
#endregion
