/*
 * Looks up the shipping cost stored for one zone, by its code, through the zone repository, and
 * returns it as a decimal.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Zone.Queries
{

    public class GetShippingCostByZoneQuery : IRequest<BaseCommandResponse<decimal>>
    {
        public long ZoneCode { get; set; }
    }


    internal sealed class GetShippingCostByZoneQueryHandler : IRequestHandler<GetShippingCostByZoneQuery, BaseCommandResponse<decimal>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetShippingCostByZoneQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<decimal>> Handle(GetShippingCostByZoneQuery request, CancellationToken cancellationToken)
        {
            // The decimal is passed through unchanged. What an unknown zone code yields is decided
            // by the repository.
            var result = await _unitOfWorkContext.GetUnitOfWork().ZoneRepository.GetShippingCostByZoneAsync(request.ZoneCode);
            return new BaseCommandResponse<decimal> { Data = result };
        }
    }
}
