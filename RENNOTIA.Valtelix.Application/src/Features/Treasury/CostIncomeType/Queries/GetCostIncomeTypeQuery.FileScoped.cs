/*
 * Loads a single cost/income type by Code and Type and returns it as a DTO without further checks.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CostIncomeType;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CostIncomeType.Queries;

public class GetCostIncomeTypeQuery : IRequest<BaseCommandResponse<CostIncomeTypeDto>>
{
    public long Code { get; set; }
    public CostIncomeCommandType Type { get; set; }
}

internal sealed class GetCostIncomeTypeQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetCostIncomeTypeQuery,BaseCommandResponse<CostIncomeTypeDto>>
{
    public async Task<BaseCommandResponse<CostIncomeTypeDto>> Handle(GetCostIncomeTypeQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // No null check is made here, so whatever GetAsync returns for an unknown code goes to the
        // caller as Data.
        var resultSet = await unitOfWork.CostIncomeTypeRepository.GetAsync(request.Code,request.Type);

        return new BaseCommandResponse<CostIncomeTypeDto>
        {
            Data = resultSet
        };
    }
}
