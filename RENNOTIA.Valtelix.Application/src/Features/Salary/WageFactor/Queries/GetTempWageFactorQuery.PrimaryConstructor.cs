/*
 * Returns the wage factor items that the repository's GetTempFactorsAsync selects. The query
 * carries no parameters, so every call makes the same request. The handler wraps the repository
 * result in a response without changing it.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageFactor.Queries;

public class GetTempWageFactorQuery : IRequest<BaseCommandResponse<IEnumerable<WageFactorItemDto>>>;

internal sealed class GetTempWageFactorQueryHandler(IUnitOfWorkContext unitOfWorkContext) :
    IRequestHandler<GetTempWageFactorQuery, BaseCommandResponse<IEnumerable<WageFactorItemDto>>>
{
    public async Task<BaseCommandResponse<IEnumerable<WageFactorItemDto>>> Handle(GetTempWageFactorQuery request, CancellationToken cancellationToken)
    {
        var data = await unitOfWorkContext.GetUnitOfWork().WageFactorRepository.GetTempFactorsAsync();
            
            

        return new BaseCommandResponse<IEnumerable<WageFactorItemDto>> { Data = data };
    }
}
