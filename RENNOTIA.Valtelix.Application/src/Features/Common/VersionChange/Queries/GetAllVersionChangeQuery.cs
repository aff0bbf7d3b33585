/*
 * MediatR request for the version-change records of the subsystem in SubSystem, answered with a
 * ResultSet of VersionChangeDto.
 */
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Common.VersionChange.Queries;

public class GetAllVersionChangeQuery : IRequest<BaseCommandResponse<ResultSet<DTOs.Extended.VersionChangeDto>>>
{
    public ValtelixModule SubSystem { get; set; }
}
