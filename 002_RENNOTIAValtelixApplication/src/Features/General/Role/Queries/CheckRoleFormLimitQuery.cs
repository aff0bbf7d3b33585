using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Role.Queries;

/// <summary>
/// Carries only the form id to check. FormId is nullable, so callers may leave it unset.
/// </summary>
public class CheckRoleFormLimitQuery : IRequest<BaseCommandResponse<bool>>
{
    public string? FormId { get; set; }
}
