/*
 * Lists the available media through MediatR. The query takes no parameters. Its handler asks the
 * master repository for path contents and returns them as the response Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Responses;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Common
{
    public class GetAvailableMediaQuery : IRequest<BaseCommandResponse<IEnumerable<PathContentDto>>>
    {
    }

    internal sealed class GetAvailableMediaQueryHandler : IRequestHandler<GetAvailableMediaQuery, BaseCommandResponse<IEnumerable<PathContentDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAvailableMediaQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<IEnumerable<PathContentDto>>> Handle(GetAvailableMediaQuery request, CancellationToken cancellationToken)
        {
            // No filter or paging applies here, so whatever sequence the repository returns, empty
            // or not, becomes Data with no success message added.
            var result = await _unitOfWorkContext.GetUnitOfWork().MasterRepository.GetAvailableMediaAsync();
            return new BaseCommandResponse<IEnumerable<PathContentDto>> { Data = result };
        }
    }
}
