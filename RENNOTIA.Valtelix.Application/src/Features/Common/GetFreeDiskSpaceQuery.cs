/*
 * Query carrying the name of a drive whose free space is returned as a double.
 */
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Common;

public class GetFreeDiskSpaceQuery : IRequest<BaseCommandResponse<double>>
{
    public string? DriveName { get; set; }
}
