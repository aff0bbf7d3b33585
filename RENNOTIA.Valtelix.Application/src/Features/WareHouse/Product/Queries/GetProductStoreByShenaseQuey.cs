/*
 * Returns the stores that the product repository's GetProductStoreByShenaseAsync yields for a
 * string product id, unchanged, as a StoreDto sequence inside a BaseCommandResponse.
 */
using AutoMapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Store;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public class GetProductStoreByShenaseQuey : IRequest<BaseCommandResponse<IEnumerable<StoreDto>>>
{
    public string ProductId { get; set; }
}

internal sealed class GetProductStoreByShenaseQueyHandler : IRequestHandler<GetProductStoreByShenaseQuey, BaseCommandResponse<IEnumerable<StoreDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetProductStoreByShenaseQueyHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<StoreDto>>> Handle(GetProductStoreByShenaseQuey request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The id is passed as given, with no trimming or null check, and the repository's
        // sequence, whether empty or null, becomes Data.
        var src = await unitOfWork.ProductRepository.GetProductStoreByShenaseAsync(request.ProductId);
        return new BaseCommandResponse<IEnumerable<StoreDto>> { Data = src };
    }
}
