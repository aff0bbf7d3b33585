/*
 * Lists sale model headers for a user code through one call to
 * SaleModelRepository.GetValidSaleModelByUserAsync. The returned sequence is placed as-is into a
 * BaseCommandResponse with no message.
 */
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
namespace RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Queries
{
    using Contracts.IRepositories;
    using DTOs.Sale.SaleModel;
    using Responses;
    using MediatR;
    using System.Collections.Generic;

    public class GetSaleModelsByUserLinkQuery : IRequest<BaseCommandResponse<IEnumerable<SaleModelHeaderDto>>>
    {
        /// <summary>
        /// Passed straight to the repository, because the handler does not check it for zero or
        /// negative values.
        /// </summary>
        public int UserCode { get; set; }
    }

    internal sealed class GetSaleModelsByUserLinkQueryHandler : IRequestHandler<GetSaleModelsByUserLinkQuery, BaseCommandResponse<IEnumerable<SaleModelHeaderDto>>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;

        public GetSaleModelsByUserLinkQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<IEnumerable<SaleModelHeaderDto>>> Handle(GetSaleModelsByUserLinkQuery request, CancellationToken cancellationToken)
        {
            var uow = _unitOfWorkContext.GetUnitOfWork();

            // The cancellation token is not forwarded, so a cancelled request still runs this
            // query to completion.
            var model = await uow.SaleModelRepository.GetValidSaleModelByUserAsync(request.UserCode);

            return new BaseCommandResponse<IEnumerable<SaleModelHeaderDto>>
            {
                Data = model
            };
        }
    }
}
