/*
 * Returns a page of zone headers. The filter, sort and page number from the request are passed
 * straight to the zone repository.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.Zone;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Zone.Queries
{

    /// <summary>
    /// Gets Filter, Sort and PageNo from FilterModel and declares no members of its own.
    /// </summary>
    public class GetAllZoneQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ZoneHeaderDto>>>
    {
    }


    internal sealed class GetAllZoneQueryHandler : IRequestHandler<GetAllZoneQuery, BaseCommandResponse<ResultSet<ZoneHeaderDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAllZoneQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<ZoneHeaderDto>>> Handle(GetAllZoneQuery request, CancellationToken cancellationToken)
        {
            // No post-processing is done; the repository's result set is returned as it is.
            var resultSet = await _unitOfWorkContext.GetUnitOfWork().ZoneRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);
            return new BaseCommandResponse<ResultSet<ZoneHeaderDto>> { Data = resultSet };
        }
    }
}
