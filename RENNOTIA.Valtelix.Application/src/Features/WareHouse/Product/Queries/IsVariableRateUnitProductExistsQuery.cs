/*
 * Reports whether a product with a variable-rate unit exists, for an optional product code. The
 * product repository does the lookup, and the handler wraps its boolean result as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

using System;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries
{
    public class IsVariableRateUnitProductExistsQuery : IRequest<BaseCommandResponse<bool>>
    {
        public long? Code { get; set; }
    }
    internal sealed class IsVariableRateUnitProductExistsQueryHandler : IRequestHandler<IsVariableRateUnitProductExistsQuery, BaseCommandResponse<bool>>
    {
        IUnitOfWorkContext _unitOfWorkContext;
        public IsVariableRateUnitProductExistsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<bool>> Handle(IsVariableRateUnitProductExistsQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // The nullable Code goes to IsVariableRateUnitExistsAsync unchanged, so how a null
            // code is treated is up to the repository.
            var res = await unitOfWork.ProductRepository.IsVariableRateUnitExistsAsync(request.Code);
            return new BaseCommandResponse<bool>() { Data = res };
        }
    }
}
