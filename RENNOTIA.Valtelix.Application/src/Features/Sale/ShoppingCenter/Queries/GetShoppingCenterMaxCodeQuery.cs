/*
 * Returns the highest shopping center code stored, read through the repository's GetMaxCodeAsync
 * and wrapped in a BaseCommandResponse.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Queries
{
    /// <summary>
    /// The query has no properties because it needs no input; sending an instance is enough to
    /// reach the handler.
    /// </summary>
    public class GetShoppingCenterMaxCodeQuery : IRequest<BaseCommandResponse<short>>
    {
    }

    internal sealed class GetShoppingCenterMaxCodeQueryHandler : IRequestHandler<GetShoppingCenterMaxCodeQuery, BaseCommandResponse<short>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetShoppingCenterMaxCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<short>> Handle(GetShoppingCenterMaxCodeQuery request, CancellationToken cancellationToken)
        {
            // The result is a short, the same type as the Code property on the shopping center
            // commands.
            var result = await _unitOfWorkContext.GetUnitOfWork()
                .ShoppingCenterRepository.GetMaxCodeAsync();

            return new BaseCommandResponse<short>
            {
                Data = result
            };
        }
    }
}
