/*
 * Declares a MediatR query carrying a key, a form name and optional user and type codes, and
 * expects a boolean wrapped in BaseCommandResponse.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.General.Role.Queries;

public class CheckRoleGeneralLimitQuery : IRequest<BaseCommandResponse<bool>>
{
    public string Key { get; set; }
    public int? UserCode { get; set; }
    public string FormName { get; set; }
    public int? TypeCode { get; set; }
}
