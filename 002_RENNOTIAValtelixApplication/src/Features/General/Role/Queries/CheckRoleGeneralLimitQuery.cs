using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Role.Queries;

/// <summary>
/// All four filters are nullable, so any combination of them may be left unset.
/// </summary>
public class CheckRoleGeneralLimitQuery : IRequest<BaseCommandResponse<bool>>
{
    public string? Key { get; set; }
    public int? UserCode { get; set; }
    public string? FormName { get; set; }
    public int? TypeCode { get; set; }
}
