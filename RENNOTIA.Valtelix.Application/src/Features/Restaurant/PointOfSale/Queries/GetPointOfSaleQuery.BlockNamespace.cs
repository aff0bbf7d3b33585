/*
 * Fetches a single point of sale by its short code through the repository's GetAsync and wraps the
 * returned PointOfSaleDto in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.PointOfSale;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.PointOfSale.Queries
{
    public class GetPointOfSaleQuery : IRequest<BaseCommandResponse<PointOfSaleDto>>
    {
        public short Code { get; set; }
    }

    internal sealed class GetPointOfSaleQueryHandler : IRequestHandler<GetPointOfSaleQuery, BaseCommandResponse<PointOfSaleDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetPointOfSaleQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<PointOfSaleDto>> Handle(GetPointOfSaleQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // No not-found check is made here, so whatever GetAsync returns for an unknown code
            // goes into Data as is, and no message is set.
            var data = await unitOfWork.PointOfSaleRepository.GetAsync(request.Code);

            return new BaseCommandResponse<PointOfSaleDto>
            {
                Data = data
            };
        }
    }
}
