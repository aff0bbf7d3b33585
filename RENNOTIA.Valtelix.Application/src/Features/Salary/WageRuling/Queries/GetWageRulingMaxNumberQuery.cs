/*
 * Returns the largest ruling number as reported by the repository's GetMaxRulingNumberAsync,
 * wrapped in a response. The query carries no parameters, so every call asks for the same global
 * value.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Queries;

public class GetWageRulingMaxNumberQuery : IRequest<BaseCommandResponse<long>>
{
}

internal sealed class GetWageRulingMaxNumberQueryHandler : IRequestHandler<GetWageRulingMaxNumberQuery, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetWageRulingMaxNumberQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<long>> Handle(GetWageRulingMaxNumberQuery request, CancellationToken cancellationToken)
    {
        // The long returned by the repository is placed in Data without further adjustment.
        var data = await _unitOfWorkContext.GetUnitOfWork().WageRulingRepository.GetMaxRulingNumberAsync();
        return new BaseCommandResponse<long>()
        {
            Data = data
        };
    }
}
