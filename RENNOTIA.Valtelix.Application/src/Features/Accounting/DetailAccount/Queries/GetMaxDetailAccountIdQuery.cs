/*
 * Sends GroupCode to the detail account repository's GetMaxIdAsync and wraps the returned number
 * as Data in a BaseCommandResponse.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;
public class GetMaxDetailAccountIdQuery : IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// Non-nullable, so an omitted GroupCode arrives as 0.
    /// </summary>
    public long GroupCode { get; set; }
}

internal sealed class GetMaxDetailAccountIdQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetMaxDetailAccountIdQuery, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<long>> Handle(GetMaxDetailAccountIdQuery request, CancellationToken cancellationToken)
    {
        // The unit of work is taken from the context on each call, and nothing checks GroupCode
        // first, so an omitted 0 goes to the repository as is.
        var maxId = await _unitOfWorkContext.GetUnitOfWork().DetailAccountRepository.GetMaxIdAsync(request.GroupCode);

        return new BaseCommandResponse<long> { Data = maxId };
    }
}
