using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.ShoppingCenter;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Queries
{
    /// <summary>
    /// Reads one shopping center by its short code.
    /// </summary>
    public class GetShoppingCenterQuery : IRequest<BaseCommandResponse<ShoppingCenterDetailDto>>
    {
        public short Code { get; set; }

    }

    internal sealed class GetShoppingCenterQueryHandler : IRequestHandler<GetShoppingCenterQuery, BaseCommandResponse<ShoppingCenterDetailDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetShoppingCenterQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        /// <summary>
        /// Whatever the repository returns, null included, is wrapped as Data without a not-found
        /// check here.
        /// </summary>
        public async Task<BaseCommandResponse<ShoppingCenterDetailDto>> Handle(GetShoppingCenterQuery request, CancellationToken cancellationToken)
        {

            var data = await _unitOfWorkContext.GetUnitOfWork().ShoppingCenterRepository.GetAsync(request.Code);
            return new BaseCommandResponse<ShoppingCenterDetailDto>
            {

                Data = data
            };
        }
    }
}
