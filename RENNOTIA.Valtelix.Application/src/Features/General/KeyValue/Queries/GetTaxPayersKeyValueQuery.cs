/*
 * Defines a parameterless MediatR request for the taxpayer settings, answered as a
 * TaxPayersKeyValueDto inside a BaseCommandResponse, and declares the sealed handler type bound to
 * it.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

/// <summary>
/// Carries no fields, so every request is identical and the result cannot depend on caller input.
/// </summary>
public class GetTaxPayersKeyValueQuery : IRequest<BaseCommandResponse<TaxPayersKeyValueDto>>
{
}

internal sealed partial class GetTaxPayersSettingKeyValueQueryHandler : IRequestHandler<GetTaxPayersKeyValueQuery, BaseCommandResponse<TaxPayersKeyValueDto>>
{
}
