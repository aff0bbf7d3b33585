/*
 * Returns the code-and-name list of products tied to one modifier header code, passing the code
 * straight to the product repository's GetAllByModifierAsync and wrapping the result set in the
 * response's Data with no message or further checks.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public class GetAllProductByModifierQuery : IRequest<BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    public short ModifierHeaderCode { get; set; }
}

internal sealed class GetAllProductByModifierQueryHandler : IRequestHandler<GetAllProductByModifierQuery, BaseCommandResponse<ResultSet<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllProductByModifierQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<CodeNameModel>>> Handle(GetAllProductByModifierQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // An empty result comes back exactly as the repository returns it; nothing here filters or
        // validates it.
        var result = await unitOfWork.ProductRepository.GetAllByModifierAsync(request.ModifierHeaderCode);

        return new BaseCommandResponse<ResultSet<CodeNameModel>>() { Data = result };
    }
}
