/*
 * A MediatR request answered with a BaseCommandResponse<bool>. It carries a nullable product code
 * and amount, an IsPercent flag, and SaleModelCodes as one string rather than a list.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;
#region SetMelroriaServiceCostKeyValueCommand
/// <summary>
/// کلاس SetMelroriaServiceCostKeyValueCommand
/// </summary>
public class SetMelroriaServiceCostKeyValueCommand : IRequest<BaseCommandResponse<bool>>
{
    public long? ProductCode { get; set; }
    public decimal? Amount { get; set; }
    public bool IsPercent { get; set; }
    public string SaleModelCodes { get; set; }

}
#endregion
