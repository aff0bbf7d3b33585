/*
 * Decides whether a product's unit can still be edited. The handler asks two repositories whether
 * the product Code is linked to a formula or to a base factor, then reports editable only when
 * neither link exists.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Product.Queries;

public class IsProductUnitEditableQuery : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class IsProductUnitEditableQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<IsProductUnitEditableQuery, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<bool>> Handle(IsProductUnitEditableQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        bool hasLinkFormula = await unitOfWork.FormulaRepository.HasLinkProductAsync(request.Code);
        bool hasLinkRecipe = await unitOfWork.BaseFactorRepository.HasLinkProductAsync(request.Code);

        // Both checks must be false: a product linked only to a formula yields false, and one with
        // neither link yields true.
        return new BaseCommandResponse<bool>()
        {
            Data = (!hasLinkFormula && !hasLinkRecipe)
        };
    }
}
