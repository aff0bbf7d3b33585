/*
 * Returns a tuple of three doubles from OrderingRepository.AvgTableOccupiedMinutes. The query
 * carries no parameters, so the handler only fetches the current unit of work, awaits the
 * repository and places the tuple unchanged in Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Queries
{
    public class GetAvgTableOccupiedMinutesQuery : IRequest<BaseCommandResponse<Tuple<double,double,double>>>
    {
    }

    internal sealed class GetAvgTableOccupiedMinutesQueryHandler : IRequestHandler<GetAvgTableOccupiedMinutesQuery,
        BaseCommandResponse<Tuple<double, double,double>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAvgTableOccupiedMinutesQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }


        public async Task<BaseCommandResponse<Tuple<double, double,double>>> Handle(GetAvgTableOccupiedMinutesQuery request, CancellationToken cancellationToken)
        {

            // The tuple's components arrive in the repository's order, and callers read Item1 to
            // Item3 relying on that order.
            var result = await _unitOfWorkContext.GetUnitOfWork().OrderingRepository.AvgTableOccupiedMinutes();
            return new BaseCommandResponse<Tuple<double, double, double>>
            {
                Data = result
            };
        }
    }
}
