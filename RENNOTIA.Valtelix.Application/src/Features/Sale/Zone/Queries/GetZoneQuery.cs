/*
 * Loads the full zone data for one code from the zone repository and returns it without change.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Zone;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Zone.Queries
{

    public class GetZoneQuery : IRequest<BaseCommandResponse<ZoneDto>>
    {
        public long Code { get; set; }
    }


    internal sealed class GetZoneQueryHandler : IRequestHandler<GetZoneQuery, BaseCommandResponse<ZoneDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetZoneQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ZoneDto>> Handle(GetZoneQuery request, CancellationToken cancellationToken)
        {
            // If no zone matches, whatever the repository returns, including null, is passed
            // through as Data.
            var result = await _unitOfWorkContext.GetUnitOfWork().ZoneRepository.GetAsync(request.Code);
            return new BaseCommandResponse<ZoneDto> { Data = result };
        }
    }
}
