/*
 * Returns one page of products in a group. The query inherits its filter, sort and page number
 * from FilterModel and adds the group code, and the handler hands all four to the product
 * repository's GetAllInGroup and wraps the result set in the response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public class GetAllProductInGroupQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ProductInGroupDto>>>
{
    public long GroupCode { get; set; }
}

internal sealed class GetAllProductInGroupQueryHandler : IRequestHandler<GetAllProductInGroupQuery, BaseCommandResponse<ResultSet<ProductInGroupDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllProductInGroupQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<ProductInGroupDto>>> Handle(GetAllProductInGroupQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Paging and sorting are left to the repository; the handler passes the request values
        // through untouched.
        var result = await unitOfWork.ProductRepository.GetAllInGroup(request.GroupCode, request.Filter, request.Sort, request.PageNo);

        return new BaseCommandResponse<ResultSet<ProductInGroupDto>>() { Data = result };
    }
}
