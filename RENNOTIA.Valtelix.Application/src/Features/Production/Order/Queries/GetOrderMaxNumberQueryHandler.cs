/*
 * Asks the order repository for its maximum number and wraps that long in a response, with no
 * parameters, filters or fiscal year.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;


namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Queries;

/// <summary>
/// Carries no data; the request type alone selects the handler.
/// </summary>
public class GetOrderMaxNumberQuery : IRequest<BaseCommandResponse<long>>
{
    
}


internal sealed class GetOrderMaxNumberQueryHandler : IRequestHandler<GetOrderMaxNumberQuery, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetOrderMaxNumberQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<long>> Handle(GetOrderMaxNumberQuery request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // The value comes straight from the repository and is returned without change.
        var serial = await unitOfWork.OrderRepository.GetMaxNumberAsync();
        return new BaseCommandResponse<long> { Data = serial };
    }
}
