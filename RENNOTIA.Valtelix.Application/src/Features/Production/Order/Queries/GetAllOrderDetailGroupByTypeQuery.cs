/*
 * Lists order details grouped by type for the current fiscal year, optionally narrowed to one
 * order, and fills each row's local registration date. The year comes from the logged-in user's
 * token. The repository does the filtering, sorting and paging, and the handler only
 * post-processes the page it gets back.
 */
using MediatR;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Queries
{
    public class GetAllOrderDetailGroupByTypeQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<OrderDetailGroupByTypeDto>>>
    {
        /// <summary>
        /// Nullable, and passed to the repository as is, alongside the inherited filter, sort and
        /// page values.
        /// </summary>
        public long? Serial { get; set; }
    }
    internal sealed class GetAllOrderDetailGroupByTypeQueryHandler : IRequestHandler<GetAllOrderDetailGroupByTypeQuery, BaseCommandResponse<ResultSet<OrderDetailGroupByTypeDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITokenHelper _tokenHelper;

        public GetAllOrderDetailGroupByTypeQueryHandler( IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _tokenHelper = tokenHelper;
        }

        public async Task<BaseCommandResponse<ResultSet<OrderDetailGroupByTypeDto>>> Handle(GetAllOrderDetailGroupByTypeQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // CurrentYear is narrowed to a short with ToShort, so results are scoped to the year
            // of the current login rather than one chosen by the request.
            short year = _tokenHelper.LoginInfo.CurrentYear.ToShort();
            
            var result = await unitOfWork.OrderRepository.GetAllDetailGroupByTypeAsync(year, request.Serial, request.Filter, request.Sort, request.PageNo);

            foreach (var item in result.Result)
            {
                // The null-conditional call leaves RegDateLocal null for rows that have no
                // RegDate.
                item.RegDateLocal = item.RegDate?.GetSystemDate();
            }

            return new BaseCommandResponse<ResultSet<OrderDetailGroupByTypeDto>>
            {
                Data = result
            };
        }
    }
}
