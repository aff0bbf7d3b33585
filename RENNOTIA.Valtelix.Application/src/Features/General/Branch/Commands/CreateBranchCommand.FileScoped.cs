/*
 * Builds a branch entity from the command's inherited BranchParamDto fields, inserts it through
 * the current unit of work, and returns the new branch's code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Branch;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Branch.Commands;

public class CreateBranchCommand : BranchParamDto, IRequest<BaseCommandResponse<long>>
{
}

internal sealed class CreateBranchCommandHandler : IRequestHandler<CreateBranchCommand,
    BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public CreateBranchCommandHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateBranchCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // No code is passed here, unlike the update handler, which adds request.Code as a fourth
        // argument.
        var entity = new Domain.Entities.General.Branch(request.Name, request.IsActive, request.DetailAccountCode);


        await unitOfWork.BranchRepository.InsertAsync(entity);

        return new BaseCommandResponse<long>
        {
            Data = entity.Code
        };
    }
}
