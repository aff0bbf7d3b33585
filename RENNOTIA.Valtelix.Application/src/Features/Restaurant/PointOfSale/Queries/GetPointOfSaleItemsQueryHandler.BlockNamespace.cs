/*
 * Answers a lookup query for points of sale. It passes the query's Search text and SelectedCode to
 * the repository's GetItemsAsync and returns the resulting code-and-name result set.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.PointOfSale.Queries
{
    internal sealed class GetPointOfSaleItemsQueryHandler : IRequestHandler<GetPointOfSaleItemsQuery, BaseCommandResponse<ResultSet<ShortCodeNameDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetPointOfSaleItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<ResultSet<ShortCodeNameDto>>> Handle(GetPointOfSaleItemsQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            var data = await unitOfWork.PointOfSaleRepository.GetItemsAsync(request.Search, request.SelectedCode);

            // Only Data is set, so the response carries no message. The result set is passed
            // through as returned, with no filtering or paging here.
            return new BaseCommandResponse<ResultSet<ShortCodeNameDto>>
            {
                Data = data
            };
        }
    }
}
