/*
 * Checks whether a product name is already in use. The handler passes the name and an optional
 * Code to the product repository and returns the repository's yes or no answer unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public class IsDuplicatedProductQuery : IRequest<BaseCommandResponse<bool>>
{
    public string Name { get; set; }
    public long? Code { get; set; }
}

internal sealed class IsDuplicatedProductQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<IsDuplicatedProductQuery, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<bool>> Handle(IsDuplicatedProductQuery request, CancellationToken cancellationToken)
    {
        // Code stays nullable all the way to the repository, so a null Code reaches the check as
        // null.
        var duplicated = await _unitOfWorkContext.GetUnitOfWork().ProductRepository.IsDuplicatedAsync(request.Name, request.Code);
        return new BaseCommandResponse<bool>()
        {
            Data = duplicated
        };
    }
}
