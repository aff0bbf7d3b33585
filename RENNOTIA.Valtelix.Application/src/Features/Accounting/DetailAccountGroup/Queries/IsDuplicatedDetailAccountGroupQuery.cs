/*
 * Asks the repository whether a detail account group name is a duplicate, passing an optional code
 * along, and returns the repository's answer as the response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Queries;

public class IsDuplicatedDetailAccountGroupQuery : IRequest<BaseCommandResponse<bool>>
{
    public string Name { get; set; }
    /// <summary>
    /// Optional, and forwarded unchanged to IsDuplicatedAsync, null included.
    /// </summary>
    public long? Code { get; set; }
}

internal sealed class IsDuplicatedDetailAccountGroupQueryHandler : IRequestHandler<IsDuplicatedDetailAccountGroupQuery, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public IsDuplicatedDetailAccountGroupQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<bool>> Handle(IsDuplicatedDetailAccountGroupQuery request, CancellationToken cancellationToken)
    {
        var result = await _unitOfWorkContext.GetUnitOfWork().DetailAccountGroupRepository.IsDuplicatedAsync(request.Name, request.Code);

        // No message is set; the answer is carried in Data alone.
        return new BaseCommandResponse<bool> { Data = result };
    }
}
