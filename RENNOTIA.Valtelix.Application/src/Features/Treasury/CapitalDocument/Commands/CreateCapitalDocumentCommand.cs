/*
 * Carries a capital document's header and items. CreateCapitalDocumentCommandHandler stores it
 * with the fiscal year and user taken from the login token, then returns its Serial.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalDocument.Param;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.CapitalDocumentAggregate;
using global::Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;

/// <summary>
/// Adds no members; every field comes from CapitalDocumentParamDto.
/// </summary>
public class CreateCapitalDocumentCommand : CapitalDocumentParamDto, IRequest<BaseCommandResponse<long>>
{
}
