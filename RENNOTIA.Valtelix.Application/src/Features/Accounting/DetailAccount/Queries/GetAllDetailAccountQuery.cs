/*
 * Answers a MediatR request for the list of detail accounts. The handler gets a unit of work from
 * the injected context and passes the optional group code to the detail account repository. It
 * wraps the returned result set in the response's Data without further checks.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;

/// <summary>
/// Lists detail accounts, optionally restricted to one group when GroupCode is set.
/// </summary>
public class GetAllDetailAccountQuery : IRequest<BaseCommandResponse<ResultSet<DetailAccountDto>>>
{
    public long? GroupCode { get; set; }
}

internal sealed class GetAllDetailAccountQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetAllDetailAccountQuery, BaseCommandResponse<ResultSet<DetailAccountDto>>>
{
    /// <summary>
    /// Only the context is kept, and a unit of work is requested from it inside each Handle call.
    /// </summary>
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<ResultSet<DetailAccountDto>>> Handle(GetAllDetailAccountQuery request, CancellationToken cancellationToken)
    {
        // No group lists every detail account.
        var result = await _unitOfWorkContext.GetUnitOfWork().DetailAccountRepository.GetAllAsync(request.GroupCode);

        // Only Data is set, so any other members of the response keep their default values.
        return new BaseCommandResponse<ResultSet<DetailAccountDto>> { Data = result };
    }
}
