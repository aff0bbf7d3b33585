/*
 * Looks up the units of a product by its ProductId string through the product repository and wraps
 * them in a BaseCommandResponse. The handler adds no filtering or checks of its own.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Menu;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries
{
    public class GetProductUnitByShenaseQuery : IRequest<BaseCommandResponse<IEnumerable<ProductUnitDto>>>
    {
        public string ProductId { get; set; }
    }
    /// <summary>
    /// A fresh unit of work is taken from the context on every call.
    /// </summary>
    internal sealed class GetProductUnitByShenaseQueryHandler : IRequestHandler<GetProductUnitByShenaseQuery, BaseCommandResponse<IEnumerable<ProductUnitDto>>>
    {
        IUnitOfWorkContext _unitOfWorkContext;
        public GetProductUnitByShenaseQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<IEnumerable<ProductUnitDto>>> Handle(GetProductUnitByShenaseQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // ProductId goes to the repository unchanged, whether it is null or empty, and
            // whatever comes back becomes Data.
            var resultDto = await unitOfWork.ProductRepository.GetProductUnitsByShenaseAsync(request.ProductId);
            return new BaseCommandResponse<IEnumerable<ProductUnitDto>>() { Data = resultDto };
        }
    }
}
