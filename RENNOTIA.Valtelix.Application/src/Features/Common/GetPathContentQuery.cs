/*
 * Query asking for the contents of a path, returned as a list of PathContentDto.
 */
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Common;

public class GetPathContentQuery : IRequest<BaseCommandResponse<IEnumerable<PathContentDto>>>
{
    public string? Path { get; set; }
}
