/*
 * Fetches one product group by Code through MediatR. The handler returns the ProductGroupDto from
 * GetAsync as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductGroup;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Queries;

public class GetProductGroupQuery : IRequest<BaseCommandResponse<ProductGroupDto>>
{
    public long Code { get; set; }
}
internal sealed class GetProductGroupQueryHandler : IRequestHandler<GetProductGroupQuery, BaseCommandResponse<ProductGroupDto>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    public GetProductGroupQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ProductGroupDto>> Handle(GetProductGroupQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // There is no not-found branch or Message here. Whatever GetAsync yields for the code is
        // what the caller receives.
        var data = await unitOfWork.ProductGroupRepository.GetAsync(request.Code);

        var response = new BaseCommandResponse<ProductGroupDto>
        {
            Data = data
        };
        return response;
    }
}
