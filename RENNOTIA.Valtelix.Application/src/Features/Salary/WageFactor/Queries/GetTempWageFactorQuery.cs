/*
 * Returns the wage factor items that WageFactorRepository.GetTempFactorsAsync yields. The query
 * carries no parameters, so every request makes the same repository call and the handler only
 * wraps its result.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageFactor.Queries;

public class GetTempWageFactorQuery : IRequest<BaseCommandResponse<IEnumerable<WageFactorItemDto>?>>
{
}

internal sealed class GetTempWageFactorQueryHandler : IRequestHandler<GetTempWageFactorQuery, BaseCommandResponse<IEnumerable<WageFactorItemDto>?>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetTempWageFactorQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<WageFactorItemDto>?>> Handle(GetTempWageFactorQuery request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // No argument narrows this call, and a null result passes straight through as Data, which
        // the nullable response type allows.
        var result = await unitOfWork.WageFactorRepository.GetTempFactorsAsync();

        return new BaseCommandResponse<IEnumerable<WageFactorItemDto>?>
        {
            Data = result
        };
    }
}
