/*
 * Fetches one bulletin by code through the repository's GetAsync and returns it as a BulletinDto
 * with no message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Bulletin;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Bulletin.Queries;

public class GetBulletinQuery : IRequest<BaseCommandResponse<BulletinDto>>
{
    /// <summary>
    /// Key forwarded unchanged to GetAsync.
    /// </summary>
    public long Code { get; set; }
}

internal sealed class GetBulletinQueryHandler : IRequestHandler<GetBulletinQuery, BaseCommandResponse<BulletinDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetBulletinQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<BulletinDto>> Handle(GetBulletinQuery request,
        CancellationToken cancellationToken)
    {
        var data = await _unitOfWorkContext.GetUnitOfWork().BulletinRepository.GetAsync(request.Code);

        // Data takes GetAsync's result as it is; the handler adds no null check or message of its
        // own.
        return new BaseCommandResponse<BulletinDto>
        {
            Data = data
        };
    }
}
