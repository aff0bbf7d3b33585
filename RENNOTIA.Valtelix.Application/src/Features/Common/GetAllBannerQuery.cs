/*
 * Serves a paged banner listing through MediatR. The query has no members of its own and takes its
 * filter, sort and page number from FilterModel. The handler passes these to the extended
 * repository along with the lock serial and user name of the current login, read from the token
 * helper, and returns the repository's result set as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Common;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Common
{
    public class GetAllBannerQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<BannerDto>>>
    {
    }

    internal sealed class GetAllBannerQueryHandler : IRequestHandler<GetAllBannerQuery, BaseCommandResponse<ResultSet<BannerDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        private readonly ITokenHelper _tokenHelper;

        public GetAllBannerQueryHandler(
            IUnitOfWorkContext unitOfWorkContext,
            ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<ResultSet<BannerDto>>> Handle(GetAllBannerQuery request, CancellationToken cancellationToken)
        {
            // The page number is passed on unchanged, with no default when it is missing; the city
            // lookup, by contrast, falls back to page 1.
            var result = await _unitOfWorkContext.GetUnitOfWork().ExtendedRepository.GetAllBannerAsync(_tokenHelper.LoginInfo.LockSerial, _tokenHelper.LoginInfo.UserName, request.Filter, request.Sort, request.PageNo);
            return new BaseCommandResponse<ResultSet<BannerDto>> { Data = result };
        }
    }
}
