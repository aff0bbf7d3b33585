/*
 * Returns the largest Id the repository reports for cost/income types. The request carries no
 * parameters.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CostIncomeType.Queries;

public class GetCostIncomeTypeMaxIdQuery :  IRequest<BaseCommandResponse<long>>
{
}

internal sealed class GetCostIncomeTypeMaxIdQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetCostIncomeTypeMaxIdQuery,BaseCommandResponse<long>>
{
    public async Task<BaseCommandResponse<long>> Handle(GetCostIncomeTypeMaxIdQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var maxId = await unitOfWork.CostIncomeTypeRepository.GetMaxIdAsync();

        return new BaseCommandResponse<long>
        {
            Data = maxId
        };
    }
}
