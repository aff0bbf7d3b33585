/*
 * Asks the ordering repository's AvgTableOccupiedMinutes for three values and returns them
 * unchanged as a Tuple of doubles. The query carries no filters, so every call makes the same
 * request.
 */
namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries;

public class GetAvgTableOccupiedMinutesQuery : IRequest<BaseCommandResponse<Tuple<double,double,double>>>
{
}

internal sealed class GetAvgTableOccupiedMinutesQueryHandler : IRequestHandler<GetAvgTableOccupiedMinutesQuery, BaseCommandResponse<Tuple<double,double,double>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAvgTableOccupiedMinutesQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }


    public async Task<BaseCommandResponse<Tuple<double,double,double>>> Handle(GetAvgTableOccupiedMinutesQuery request, CancellationToken cancellationToken)
    {
        var resultSet = await _unitOfWorkContext.GetUnitOfWork().OrderingRepository.AvgTableOccupiedMinutes();
        return new BaseCommandResponse<Tuple<double,double,double>>{Data = resultSet};
    }
}
