/*
 * Returns one sale model's DTO by code, exactly as GetSaleModelAsync produces it.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Sale.SaleModel;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.SaleModel.Queries;

/// <summary>
/// Unlike GetSaleModelQuery, whose handler also fills DefaultPayment, this query adds nothing to
/// the repository result.
/// </summary>
public class GetSaleModelOnlyQuery : IRequest<BaseCommandResponse<SaleModelDto>>
{
    public short Code { get; set; }
}

internal sealed class GetSaleModelOnlyHandler
                            : IRequestHandler<GetSaleModelOnlyQuery, BaseCommandResponse<SaleModelDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetSaleModelOnlyHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<SaleModelDto>> Handle(GetSaleModelOnlyQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var result = await unitOfWork.SaleModelRepository.GetSaleModelAsync(request.Code);

        // Data is the repository result as is; this handler adds no message and no check of its
        // own.
        return new BaseCommandResponse<SaleModelDto>
        {
            Data = result,
        };
    }
}
