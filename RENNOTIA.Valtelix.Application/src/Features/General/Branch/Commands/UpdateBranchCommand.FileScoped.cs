/*
 * Updates a branch by building a full entity from the command, including its existing code, and
 * handing it to the repository's UpdateAsync. The response is always true with no message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Bank;
using RENNOTIA.Valtelix.Application.DTOs.General.Branch;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Branch.Commands;

public class UpdateBranchCommand : BranchParamDto, IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Identifies the branch to update; the other fields come from BranchParamDto.
    /// </summary>
    public long Code { get; set; }

}

internal sealed class UpdateBranchCommandHandler : IRequestHandler<UpdateBranchCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public UpdateBranchCommandHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateBranchCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // A new entity is constructed from request values rather than loaded from storage, and
        // Code goes last as the fourth argument.
        var entity = new Domain.Entities.General.Branch(request.Name, request.IsActive, request.DetailAccountCode, request.Code);

        await unitOfWork.BranchRepository.UpdateAsync(entity);

        return new BaseCommandResponse<bool>
        {
            Data = true
        };
    }
}
