/*
 * Looks up the branch for a user code and database name through the repository's GetCurrentAsync
 * and returns it as a BranchDto without a message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Branch;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Branch.Queries;

public class GetCurrentBranchQuery : IRequest<BaseCommandResponse<BranchDto>>
{
    public int UserCode { get; set; }
    /// <summary>
    /// Declared non-nullable but never initialized, so it stays null unless the caller sets it.
    /// </summary>
    public string DatabaseName { get; set; }
}

internal sealed class GetCurrentBranchQueryHandler : IRequestHandler<GetCurrentBranchQuery, BaseCommandResponse<BranchDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCurrentBranchQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<BranchDto>> Handle(GetCurrentBranchQuery request,
        CancellationToken cancellationToken)
    {
        // Both values are forwarded as they are, and whatever GetCurrentAsync returns, including
        // null, becomes Data unchanged.
        var data = await _unitOfWorkContext.GetUnitOfWork().BranchRepository.GetCurrentAsync(request.UserCode ,request.DatabaseName);

        return new BaseCommandResponse<BranchDto>
        {
            Data = data
        };
    }
}
