/*
 * Fetches a single bulletin by code and returns it unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Bulletin;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Bulletin.Queries
{
    public class GetBulletinQuery : IRequest<BaseCommandResponse<BulletinDto>>
    {
        public long Code { get; set; }
    }
    internal sealed class GetBulletinQueryHandler : IRequestHandler<GetBulletinQuery, BaseCommandResponse<BulletinDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetBulletinQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<BulletinDto>> Handle(GetBulletinQuery request, CancellationToken cancellationToken)
        {
            // Null or not-found results are placed in Data without any check, so callers must
            // handle an empty Data themselves.
            var bulletinDto = await _unitOfWorkContext.GetUnitOfWork().BulletinRepository.GetAsync(request.Code);

            return new BaseCommandResponse<BulletinDto>
            {
                Data = bulletinDto,
            };
        }
    }
}
