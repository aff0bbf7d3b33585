/*
 * Asks the product repository's GetMaxIdAsync for one product group code and returns its string
 * result inside a BaseCommandResponse. The handler only wraps the repository value.
 */
using AutoMapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Product;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public sealed class GetMaxProductIdQuery : IRequest<BaseCommandResponse<string>>
{
    public long ProductGroupCode { get; set; }
}

public sealed class GetMaxProductIdQueryHandler : IRequestHandler<GetMaxProductIdQuery, BaseCommandResponse<string>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetMaxProductIdQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<string>> Handle(GetMaxProductIdQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Whatever string the repository returns, including null, is placed in Data unchanged.
        var src = await unitOfWork.ProductRepository.GetMaxIdAsync(request.ProductGroupCode);
        return new BaseCommandResponse<string> { Data = src };
    }
}
