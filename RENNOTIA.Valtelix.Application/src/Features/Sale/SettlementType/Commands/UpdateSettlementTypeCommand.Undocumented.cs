/*
 * Update request that carries the shared settlement-type fields plus a non-nullable Code naming
 * the row to change; an omitted Code arrives as 0.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Sale;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SettlementType;
using FluentValidation;
using RENNOTIA.Valtelix.Domain.Entities.Sale;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SettlementType.Commands;

public class UpdateSettlementTypeCommand : SettlementTypeCommandDto, IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
