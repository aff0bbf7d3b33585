/*
 * Reads one shopping center's details by code from the current unit of work and returns them as
 * the response data of GetShoppingCenterQuery. Nothing is written.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Queries
{

    internal sealed class GetShoppingCenterQueryHandler : IRequestHandler<GetShoppingCenterQuery, BaseCommandResponse<ShoppingCenterDetailDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetShoppingCenterQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        /// <summary>
        /// Data is passed back exactly as the repository returns it. This handler adds no not-found
        /// check or message.
        /// </summary>
        public async Task<BaseCommandResponse<ShoppingCenterDetailDto>> Handle(GetShoppingCenterQuery request, CancellationToken cancellationToken)
        {
            // The unit of work is taken from the context on each call, and the lookup uses the
            // request's code alone.
            var result = await _unitOfWorkContext.GetUnitOfWork().ShoppingCenterRepository
                .GetAsync(request.Code);

            return new BaseCommandResponse<ShoppingCenterDetailDto>
            {
                Data = result
            };
        }
    }
}
