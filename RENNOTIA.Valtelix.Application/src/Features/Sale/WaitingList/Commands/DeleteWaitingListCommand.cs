/*
 * Removes a waiting list by its code through the waiting list repository of the current unit of
 * work and replies with a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Sale.WaitingList.Commands
{
    public class DeleteWaitingListCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
    }

    internal sealed class DeleteWaitingListCommandHandler :
        IRequestHandler<DeleteWaitingListCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;


        public DeleteWaitingListCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(DeleteWaitingListCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // Nothing is checked before deleting, and the result for a code that does not exist is
            // left to the repository.
            await unitOfWork.WaitingListRepository.DeleteAsync(request.Code);

            // Data is true whenever DeleteAsync completes without throwing.
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("آیتم مورد نظر با موفقیت از لیست انتظار حذف شد")
            };
        }
    }
}
