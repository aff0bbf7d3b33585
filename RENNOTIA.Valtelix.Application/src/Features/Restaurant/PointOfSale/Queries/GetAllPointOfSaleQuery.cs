/*
 * Answers a list request for sales points. The handler takes the sales point repository from the
 * current unit of work, hands it the query's filter values and wraps the page it returns in a
 * response. No message is set and nothing is logged, so a read leaves no trace in the log.
 */
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.PointOfSale.Queries
{
    using MediatR;
    using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
    using RENNOTIA.Valtelix.Application.DTOs;
    using RENNOTIA.Valtelix.Application.DTOs.Restaurant.PointOfSale;
    using RENNOTIA.Valtelix.Application.Models;
    using RENNOTIA.Valtelix.Application.Responses;

    /// <summary>
    /// The query has no fields of its own. The handler reads only Filter, Sort and PageNo from
    /// FilterModel.
    /// </summary>
    public class GetAllPointOfSaleQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<PointOfSaleHeaderDto>>>
    {
    }

    /// <summary>
    /// GetAllPointOfSaleQueryHandler
    /// </summary>
    internal sealed class GetAllPointOfSaleQueryHandler : IRequestHandler<GetAllPointOfSaleQuery, BaseCommandResponse<ResultSet<PointOfSaleHeaderDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAllPointOfSaleQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        /// <summary>
        /// The cancellationToken is not passed to the repository, so cancelling the request does
        /// not stop the read.
        /// </summary>
        public async Task<BaseCommandResponse<ResultSet<PointOfSaleHeaderDto>>> Handle(GetAllPointOfSaleQuery request, CancellationToken cancellationToken)
        {
            // Filter, sort and page number are passed through unchanged. The result holds one page
            // of headers.
            ResultSet<PointOfSaleHeaderDto> results = await _unitOfWorkContext.GetUnitOfWork().PointOfSaleRepository.GetAllAsync(request.Filter, request.Sort, request.PageNo);
            // Only Data is filled. Message keeps its default value.
            return new BaseCommandResponse<ResultSet<PointOfSaleHeaderDto>>
            {
                Data = results
            };
        }
    }
}
