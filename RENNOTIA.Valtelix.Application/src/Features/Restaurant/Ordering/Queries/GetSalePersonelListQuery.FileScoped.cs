/*
 * Lists the sale personnel as code and name pairs for ordering, by asking the ordering repository
 * of the current unit of work and wrapping its result in a response.
 */
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

/// <summary>
/// Takes no parameters. The handler returns the repository's sale personnel list as code and name
/// pairs, unfiltered.
/// </summary>
public class GetSalePersonelListQuery : IRequest<BaseCommandResponse<IEnumerable<CodeNameModel>>>
{
}

internal sealed class GetSalePersonelListQueryHandler : IRequestHandler<GetSalePersonelListQuery, BaseCommandResponse<IEnumerable<CodeNameModel>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetSalePersonelListQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<CodeNameModel>>> Handle(GetSalePersonelListQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The repository's list is returned as is, with no paging, sorting or translation applied
        // here.
        var responseData = await unitOfWork.OrderingRepository.GetSalePersonelList();
        return new BaseCommandResponse<IEnumerable<CodeNameModel>>
        {
            Data = responseData
        };
    }
}
