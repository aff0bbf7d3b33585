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
