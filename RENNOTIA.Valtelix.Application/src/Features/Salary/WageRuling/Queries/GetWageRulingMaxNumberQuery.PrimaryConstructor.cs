/*
 * Returns the highest ruling number that the repository reports, wrapped in a response. The query
 * has no parameters, so each call makes a single GetMaxRulingNumberAsync request through the
 * current unit of work.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Queries
{
    public class GetWageRulingMaxNumberQuery : IRequest<BaseCommandResponse<long>>
    {
    }
    internal sealed class GetWageRulingMaxNumberQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetWageRulingMaxNumberQuery, BaseCommandResponse<long>>
    {
        public async Task<BaseCommandResponse<long>> Handle(GetWageRulingMaxNumberQuery request, CancellationToken cancellationToken)
        {
            long maxNumber = await unitOfWorkContext.GetUnitOfWork().WageRulingRepository.GetMaxRulingNumberAsync();

            return new BaseCommandResponse<long>() { Data = maxNumber };
        }
    }
}
