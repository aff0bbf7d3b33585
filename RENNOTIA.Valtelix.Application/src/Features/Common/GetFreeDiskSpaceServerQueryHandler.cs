/*
 * Returns the free space of one local drive in gigabytes, 0 when no ready drive matches, or an
 * error response if enumeration throws.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using System;

namespace RENNOTIA.Valtelix.Application.Features.Common;

internal sealed class GetFreeDiskSpaceServerQueryHandler : IRequestHandler<GetFreeDiskSpaceServerQuery, BaseCommandResponse<double>>
{
    public async Task<BaseCommandResponse<double>> Handle(GetFreeDiskSpaceServerQuery request, CancellationToken cancellationToken)
    {
        try
        {
            foreach (var drive in DriveInfo.GetDrives())
            {
                if (drive.IsReady)
                {
                    // "C:\" becomes "C", so callers pass a bare letter; the comparison is
                    // case-sensitive.
                    if (drive.Name.Replace(":\\", "") == request.DriveName)
                    {
                        // Bytes are divided by 1024 three times and rounded to two places:
                        // 53687091200 bytes gives 50.
                        return new() { Data = Math.Round(drive.TotalFreeSpace / 1024.0 / 1024 / 1024, 2) };
                    }
                }
            }
            return new BaseCommandResponse<double>() { Data = 0 };
        }
        catch (Exception ex)
        {
            return new() { Error = true, Message = ex.Message };
        }
    }
}
