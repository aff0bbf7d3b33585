/*
 * Fetches one product group by code. The handler passes Code to the repository's GetAsync and
 * returns the resulting ProductGroupDto as Data, with no message. The update validator calls the
 * same GetAsync to read a group's stored parent code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductGroup;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Queries;

public class GetProductGroupQuery: IRequest<BaseCommandResponse<ProductGroupDto>>
{
    public long Code { get; set; }
}

internal sealed class GetProductGroupQueryHandler : IRequestHandler<GetProductGroupQuery, BaseCommandResponse<ProductGroupDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetProductGroupQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ProductGroupDto>> Handle(GetProductGroupQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The result is returned without a null check, so for an unknown code the caller receives
        // whatever GetAsync yields.
        var productGroup = await unitOfWork.ProductGroupRepository.GetAsync(request.Code);

        return new BaseCommandResponse<ProductGroupDto>()
        {
            Data = productGroup
        };
    }

}
