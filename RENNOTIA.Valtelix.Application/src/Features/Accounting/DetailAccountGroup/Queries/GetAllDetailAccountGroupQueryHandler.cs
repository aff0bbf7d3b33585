/*
 * Returns one page of detail account groups for a level. The filter, sort and page number
 * inherited from FilterModel go straight to the repository, and the result set is wrapped in a
 * response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Queries
{
    public class GetAllDetailAccountGroupQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<DetailAccountGroupDto>>>
    {
        /// <summary>
        /// Level is not nullable, so a request that leaves it out binds to the enum's default value
        /// instead of meaning "any level".
        /// </summary>
        public DetailAccountLevel Level { get; set; }
    }

    internal sealed class GetAllDetailAccountGroupQueryHandler : IRequestHandler<GetAllDetailAccountGroupQuery, BaseCommandResponse<ResultSet<DetailAccountGroupDto>>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;

        public GetAllDetailAccountGroupQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<DetailAccountGroupDto>>> Handle(
            GetAllDetailAccountGroupQuery request, CancellationToken cancellationToken)
        {
            // The second argument is always null here. The cancellation token is not forwarded to
            // the repository.
            ResultSet<DetailAccountGroupDto> result = await _unitOfWorkContext.GetUnitOfWork()
                .DetailAccountGroupRepository.GetAllAsync(request.Level, null, request.Filter, request.Sort, request.PageNo);

            return new BaseCommandResponse<ResultSet<DetailAccountGroupDto>>{ Data = result };
        }
    }
}
