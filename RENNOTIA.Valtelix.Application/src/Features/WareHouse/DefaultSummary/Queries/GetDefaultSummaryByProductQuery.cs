/*
 * Lists the default summaries linked to one product as code-and-name pairs. It reads them through
 * the default summary repository of the current unit of work.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Queries
{
    public class GetDefaultSummaryByProductQuery : IRequest<BaseCommandResponse<IEnumerable<ShortCodeNameDto>>>
    {
        public long ProductCode { get; set; }
    }

    /// <summary>
    /// Unlike the digital menu variant, this handler does not resolve a database from a short URL.
    /// It always uses the unit of work returned by GetUnitOfWork.
    /// </summary>
    internal sealed class GetDefaultSummaryByProductQueryHandler : IRequestHandler<GetDefaultSummaryByProductQuery, BaseCommandResponse<IEnumerable<ShortCodeNameDto>>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;


        public GetDefaultSummaryByProductQueryHandler(IUnitOfWorkContext unitOfWorkContext) => _unitOfWorkContext = unitOfWorkContext;

        public async Task<BaseCommandResponse<IEnumerable<ShortCodeNameDto>>> Handle(GetDefaultSummaryByProductQuery request
            , CancellationToken cancellationToken)
        {
            // The product code is passed through unchecked, so a zero or unknown code reaches
            // GetByProductAsync as sent.
            var data = await _unitOfWorkContext.GetUnitOfWork().DefaultSummaryRepository.GetByProductAsync(request.ProductCode);

            return new BaseCommandResponse<IEnumerable<ShortCodeNameDto>>() { Data = data };
        }



    }


}
