/*
 * Fetches a page of detail account groups for a lookup list, optionally limited to one level, and
 * then rewrites each item's Id from its code. The repository receives the level, search text,
 * selected code, sort and page number. The handler then reads the Id length from the current login
 * and keeps that many trailing characters of each code as the Id. The same result set, with its
 * items changed in place, is returned in the response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;
using System;
using System.Linq;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Queries
{
    public class GetDetailAccountGroupItemsQuery : PagingComboItemParamDto, IRequest<BaseCommandResponse<ResultSet<DetailAccountGroupDto>>>
    {
        /// <summary>
        /// Nullable, unlike the level on the GetAll query, so a caller may leave it out; how null
        /// is handled is decided by GetItemsAsync.
        /// </summary>
        public DetailAccountLevel? Level { get; set; }
    }

    internal sealed class GetDetailAccountGroupItemsQueryHandler : IRequestHandler<GetDetailAccountGroupItemsQuery, BaseCommandResponse<ResultSet<DetailAccountGroupDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITokenHelper _tokenHelper;

        public GetDetailAccountGroupItemsQueryHandler(
            IUnitOfWorkContext unitOfWorkContext,
            ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<ResultSet<DetailAccountGroupDto>>> Handle(
            GetDetailAccountGroupItemsQuery request,
            CancellationToken cancellationToken)
        {
            // Items come back with whatever Id the repository sets; that value is replaced below
            // for every item.
            var result = await _unitOfWorkContext.GetUnitOfWork()
                .DetailAccountGroupRepository.GetItemsAsync(
                    request.Level,
                    request.Search,
                    request.SelectedCode,
                    request.Sort,
                    request.PageNo
                );

            // This value is read from the login info and sets how many characters of the code form the Id.
            var detailAccountGroupLength = _tokenHelper.LoginInfo.DetailAccountGroupLength;

            // When the repository returns no list, or an empty one, the loop is skipped and the
            // result goes back unchanged.
            if (result.Result != null && result.Result.Any())
            {
                foreach (var item in result.Result)
                {
                    // Id is overwritten with the last detailAccountGroupLength characters of the code, e.g. a code of
                    // 991004 with a length of three gives "004".
                    item.Id = item.Code.ToString().Right(detailAccountGroupLength);
                }
            }

            // The wrapped set is the repository's own object, with Ids rewritten, not a copy.
            return new BaseCommandResponse<ResultSet<DetailAccountGroupDto>>
            {
                Data = result
            };
        }
    }
}
