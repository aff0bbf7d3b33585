/*
 * Reports the value GetMaxIdAsync returns for cost/income types. The query carries no fields, so
 * unlike the other queries here it is not narrowed by Type.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CostIncomeType;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CostIncomeType.Queries
{
    /// <summary>
    /// Empty request; the handler reads nothing from it.
    /// </summary>
    public class GetCostIncomeTypeMaxIdQuery : IRequest<BaseCommandResponse<long>>
    {
    }

    internal sealed class GetCostIncomeTypeMaxIdQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetCostIncomeTypeMaxIdQuery, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

        public async Task<BaseCommandResponse<long>> Handle(GetCostIncomeTypeMaxIdQuery request, CancellationToken cancellationToken)
        {
            var response = await _unitOfWorkContext.GetUnitOfWork().
                           CostIncomeTypeRepository.GetMaxIdAsync();

            return new BaseCommandResponse<long>
            {
                Data = response
            };
        }
    }
}
