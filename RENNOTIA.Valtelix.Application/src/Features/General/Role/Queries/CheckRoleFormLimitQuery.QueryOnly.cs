/*
 * Declares a MediatR query that carries only a form identifier string and expects a boolean
 * wrapped in BaseCommandResponse.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Responses;
using FormContracts = RENNOTIA.Valtelix.Application.Contracts.IFormInfoService;
using FormLimitQuery = RENNOTIA.Valtelix.Application.Features.Api.General.Role.Queries;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.General.Role.Queries;

public class CheckRoleFormLimitQuery : IRequest<BaseCommandResponse<bool>>
{
    public string FormId { get; set; }
}
