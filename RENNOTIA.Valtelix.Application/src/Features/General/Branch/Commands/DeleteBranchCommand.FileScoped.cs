/*
 * Deletes a branch by code through the current unit of work and returns true, with no message and
 * no check of the outcome.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Branch.Commands;

public class DeleteBranchCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Branch key forwarded unchanged to DeleteAsync.
    /// </summary>
    public long Code { get; set; }
}

internal sealed class DeleteBranchCommandHandler : IRequestHandler<DeleteBranchCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public DeleteBranchCommandHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteBranchCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        await unitOfWork.BranchRepository.DeleteAsync(request.Code);

        // Reached only if DeleteAsync did not throw; any exception propagates to the MediatR
        // caller.
        return new BaseCommandResponse<bool>
        {
            Data = true
        };
    }
}
