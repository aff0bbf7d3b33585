/*
 * Overwrites an existing branch identified by Code with the name, active flag and detail account
 * code sent in the request, then reports success.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Branch;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Features.General.Branch.Commands
{
    public class UpdateBranchCommand : BranchParamDto, IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
    }

    internal sealed class UpdateBranchCommandHandler : IRequestHandler<UpdateBranchCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public UpdateBranchCommandHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<bool>> Handle(UpdateBranchCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            {
                // The entity is built from the request alone, without loading the stored branch
                // first. Any field the caller leaves unset is therefore passed to UpdateAsync with
                // its default value.
                var entity = new Domain.Entities.General.Branch(request.Name, request.IsActive, request.DetailAccountCode, request.Code);

                await unitOfWork.BranchRepository.UpdateAsync(entity);

                // True is returned whenever UpdateAsync completes without throwing. This handler
                // never checks whether a branch with that code actually existed.
                return new BaseCommandResponse<bool>
                {
                    Data = true,
                };
            }
        }
    }
}
