using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common;

/// <summary>
/// The free space, in GB rounded to two places, of a drive of the database server (the server
/// reports megabytes); GetFreeDiskSpaceServerQuery asks the web server's own drives.
/// </summary>
internal sealed class GetFreeDiskSpaceQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetFreeDiskSpaceQuery, BaseCommandResponse<double>>
{
    private IUnitOfWorkContext unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<double>> Handle(GetFreeDiskSpaceQuery request, CancellationToken cancellationToken)
    {
        var megabytes = await unitOfWorkContext.GetUnitOfWork().MasterRepository.GetFreeDiskSpaceAsync(request.DriveName);
        return new BaseCommandResponse<double>
        {
            Data = Math.Round(megabytes / 1024.0, 2)
        };
    }
}
