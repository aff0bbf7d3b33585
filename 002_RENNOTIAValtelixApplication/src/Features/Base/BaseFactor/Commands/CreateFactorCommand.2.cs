using RENNOTIA.Valtelix.Application.DTOs.Base.Factor;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System.Collections.Generic;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Base;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using Utils;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;
using RENNOTIA.Valtelix.Application.Features.General.KeyValue.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;
using Microsoft.IdentityModel.Tokens;

namespace RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;

/// <summary>
/// Carries the invoice fields from FactorParamDto plus creation options.
/// </summary>
public class CreateFactorCommand : FactorParamDto, IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// New invoices are final unless the caller asks for a draft.
    /// </summary>
    public bool IsCertained { get; set; } = true;
    public decimal RoundValue { get; set; }
    public short? OrderingChannelCode { get; set; }
    public short? SaleModelCode { get; set; }

    /// <summary>
    /// Optional extra values keyed by name; null when not supplied.
    /// </summary>
    public Dictionary<string, object>? RobotModel { get; set; }
}
