/*
 * Answers a parameterless MediatR query with the highest shopping center code, read through the
 * unit of work's ShoppingCenterRepository.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShoppingCenter.Queries
{
    /// <summary>
    /// Carries no fields, because the answer depends on no input.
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

            // The repository's value is returned unchanged; no increment is applied here, so a
            // caller wanting the next free code must add one itself.
            var maxCode = await _unitOfWorkContext.GetUnitOfWork().ShoppingCenterRepository.GetMaxCodeAsync();
            return new BaseCommandResponse<short>
            {
                Data = maxCode
            };
        }
    }

}
