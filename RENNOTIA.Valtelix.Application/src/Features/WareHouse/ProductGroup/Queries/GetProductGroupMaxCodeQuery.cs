/*
 * Returns the highest product group code through a MediatR query with no parameters. The handler
 * forwards the long from GetMaxCodeAsync as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductGroup.Queries;

public class GetProductGroupMaxCodeQuery : IRequest<BaseCommandResponse<long>>
{
}
internal sealed class GetProductGroupMaxCodeQueryHandler : IRequestHandler<GetProductGroupMaxCodeQuery, BaseCommandResponse<long>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    public GetProductGroupMaxCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<long>> Handle(GetProductGroupMaxCodeQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The value is returned as is, with no increment or Message added, so any next-code
        // arithmetic happens outside this handler.
        var data = await unitOfWork.ProductGroupRepository.GetMaxCodeAsync();

        return new BaseCommandResponse<long>
        {
            Data = data
        };
    }
}
