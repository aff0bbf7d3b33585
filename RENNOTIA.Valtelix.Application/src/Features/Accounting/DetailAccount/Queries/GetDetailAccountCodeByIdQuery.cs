/*
 * Maps a detail account Id to its code through MediatR. The handler fetches a unit of work from
 * the context and asks the detail account repository for the code. It returns that code as the
 * response's Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;

/// <summary>
/// Resolves the code of a detail account from its Id.
/// </summary>
public class GetDetailAccountCodeByIdQuery : IRequest<BaseCommandResponse<long>>
{
    public long Id { get; set; }
}

internal sealed class GetDetailAccountCodeByIdQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetDetailAccountCodeByIdQuery, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<long>> Handle(GetDetailAccountCodeByIdQuery request, CancellationToken cancellationToken)
    {
        // The result is a plain long, so whatever the repository returns for an unknown Id is
        // passed on unchanged.
        var code = await _unitOfWorkContext.GetUnitOfWork().DetailAccountRepository.GetCodeByIdAsync(request.Id);

        return new BaseCommandResponse<long> { Data = code };
    }
}
