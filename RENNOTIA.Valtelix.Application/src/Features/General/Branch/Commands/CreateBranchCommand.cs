/*
 * Creates a branch from the name, active flag and detail account code in the request, inserts it
 * through the branch repository, and returns the code the entity holds afterwards.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Branch;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Features.General.Branch.Commands
{
    public class CreateBranchCommand : BranchParamDto, IRequest<BaseCommandResponse<long>>
    {
    }
    internal sealed class CreateBranchCommandHandler : IRequestHandler<CreateBranchCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public CreateBranchCommandHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<long>> Handle(CreateBranchCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            {
                // Null is passed as the code, which marks this as a new branch. The update handler
                // passes the existing code in this position instead.
                var entity = new Domain.Entities.General.Branch(request.Name, request.IsActive, request.DetailAccountCode, null);


                await unitOfWork.BranchRepository.InsertAsync(entity);

                // Code is read after InsertAsync, so the response reports whatever value the
                // insert left on the entity.
                return new BaseCommandResponse<long>
                {
                    Data = entity.Code
                };
            }
        }
    }
}
