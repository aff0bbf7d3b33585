/*
 * Lists the sale model headers that GetValidSaleModelByUserAsync returns for one user code, passed
 * through unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleModel;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Queries;

/// <summary>
/// Returns headers only. GetValidSaleModelsByUserQuery instead returns every model, with access and
/// lock flags for the user.
/// </summary>
public class GetSaleModelsByUserLinkQuery : IRequest<BaseCommandResponse<IEnumerable<SaleModelHeaderDto>>>
{
    public int UserCode { get; set; }
}

internal sealed class GetSaleModelsByUserLinkQueryHandler
                                : IRequestHandler<GetSaleModelsByUserLinkQuery, BaseCommandResponse<IEnumerable<SaleModelHeaderDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetSaleModelsByUserLinkQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<SaleModelHeaderDto>>> Handle(GetSaleModelsByUserLinkQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Which models count as valid for this user is decided inside the repository; this handler
        // adds no filtering.
        var list = await unitOfWork.SaleModelRepository.GetValidSaleModelByUserAsync(request.UserCode);

        return new BaseCommandResponse<IEnumerable<SaleModelHeaderDto>>
        {
            Data = list,
        };
    }
}
