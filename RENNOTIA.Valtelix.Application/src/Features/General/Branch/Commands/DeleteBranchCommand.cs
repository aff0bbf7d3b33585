/*
 * Deletes a branch by its code. The request carries only Code, which the handler passes to the
 * branch repository of the unit of work it fetches from the context, then it returns a bool
 * response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Branch.Commands
{
    public class DeleteBranchCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
    }
    internal sealed class DeleteBranchCommandHandler : IRequestHandler<DeleteBranchCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public DeleteBranchCommandHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        /// <summary>
        /// Returns true whenever DeleteAsync completes, and an unknown code is not detected here.
        /// Branch deletions write no activity-log entry.
        /// </summary>
        public async Task<BaseCommandResponse<bool>> Handle(DeleteBranchCommand request, CancellationToken cancellationToken)
        {
            // The unit of work is fetched from the context on each call rather than kept in a
            // field.
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            {
                // If DeleteAsync throws, the exception propagates and no response is built.
                await unitOfWork.BranchRepository.DeleteAsync(request.Code);

                // Message is left unset here, unlike in the bulletin delete.
                return new BaseCommandResponse<bool>
                {
                    Data = true,
                };
            }
        }
    }
}
