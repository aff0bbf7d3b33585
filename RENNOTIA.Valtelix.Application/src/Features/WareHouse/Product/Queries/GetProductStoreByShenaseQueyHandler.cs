/*
 * Returns the stores linked to a product, looked up by the product's identifier string. The
 * handler passes the request's ProductId straight to the product repository and wraps the result
 * unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Responses;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

internal sealed class GetProductStoreByShenaseQueyHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetProductStoreByShenaseQuey, BaseCommandResponse<IEnumerable<StoreDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    public async Task<BaseCommandResponse<IEnumerable<StoreDto>>> Handle(GetProductStoreByShenaseQuey request, CancellationToken cancellationToken)
    {
        // Whatever the repository returns, including an empty or null sequence, becomes Data as
        // is; the response gets no message.
        var stores = await _unitOfWorkContext.GetUnitOfWork().ProductRepository.GetProductStoreByShenaseAsync(request.ProductId);
        return new BaseCommandResponse<IEnumerable<StoreDto>>()
        {
            Data = stores
        };
    }
}
