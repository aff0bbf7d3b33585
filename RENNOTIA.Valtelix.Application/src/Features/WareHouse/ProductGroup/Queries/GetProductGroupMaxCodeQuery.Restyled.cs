/*
 * Returns the highest product group code. The query has no parameters. The handler takes the long
 * returned by GetMaxCodeAsync of the current unit of work and returns it as Data, with no message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.ProductGroup;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Queries;

public class GetProductGroupMaxCodeQuery: IRequest<BaseCommandResponse<long>>
{

}

internal sealed class GetProductGroupMaxCodeQueryHandler : IRequestHandler<GetProductGroupMaxCodeQuery, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetProductGroupMaxCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<long>> Handle(GetProductGroupMaxCodeQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The value is returned as is; the handler does not add one to it.
        var productGroup = await unitOfWork.ProductGroupRepository.GetMaxCodeAsync();

        return new BaseCommandResponse<long>()
        {
            Data = productGroup
        };
    }

}
