/*
 * Answers whether a product counts as a duplicate, based on a name and an optional code. The check
 * itself is done by the product repository, and the result is returned as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries
{
    public class IsDuplicatedProductQuery : IRequest<BaseCommandResponse<bool>>
    {
        public string Name { get; set; }
        public long? Code { get; set; }
    }
    internal sealed class IsDuplicatedProductQueryHandler : IRequestHandler<IsDuplicatedProductQuery, BaseCommandResponse<bool>>
    {
        IUnitOfWorkContext _unitOfWorkContext;
        public IsDuplicatedProductQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<bool>> Handle(IsDuplicatedProductQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // Name and the nullable Code go through unchanged, so any meaning given to a null Code
            // lives in IsDuplicatedAsync.
            var res = await unitOfWork.ProductRepository.IsDuplicatedAsync(request.Name, request.Code);
            return new BaseCommandResponse<bool>() { Data = res };
        }
    }
}
