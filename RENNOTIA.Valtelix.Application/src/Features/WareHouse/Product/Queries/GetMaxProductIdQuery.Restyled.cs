/*
 * Asks the repository for the maximum product id within one product group and returns it as a
 * string, unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public sealed class GetMaxProductIdQuery : IRequest<BaseCommandResponse<string>>
{
    /// <summary>
    /// The group whose products are scanned for the maximum id.
    /// </summary>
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
        // The id comes back as a string and is placed in Data without parsing or incrementing.
        var result = await _unitOfWorkContext.GetUnitOfWork().ProductRepository.GetMaxIdAsync(request.ProductGroupCode);

        return new()
        {
            Data = result
        };
    }
}
