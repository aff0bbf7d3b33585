/*
 * Reports the highest Capitalist code held by the repository. The query carries no parameters; the
 * handler calls GetMaxCodeAsync and returns the long it gets, with no message and no adjustment.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Capitalist.Queries;

public class GetCapitalistMaxCodeQuery : IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// ثابت سازنده
    /// </summary>
    public GetCapitalistMaxCodeQuery()
    {

    }
}

internal sealed class GetCapitalistMaxCodeQueryHandler : IRequestHandler<GetCapitalistMaxCodeQuery, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    public GetCapitalistMaxCodeQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }
    public async Task<BaseCommandResponse<long>> Handle(GetCapitalistMaxCodeQuery request, CancellationToken cancellationToken)
    {
        // Returned as is; the value for an empty table is decided by the repository.
        long dto = await _unitOfWorkContext.GetUnitOfWork().CapitalistRepository.GetMaxCodeAsync();
        return new BaseCommandResponse<long>
        {
            Data = dto
        };
    }
}
