/*
 * Removes a waiting-list record by its code through the repository and reports success with a
 * translated message.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.WaitingList.Commands;

public class DeleteWaitingListCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteWaitingListCommandHandler : IRequestHandler<DeleteWaitingListCommand, BaseCommandResponse<bool>>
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
        // Data is true whenever DeleteAsync returns without throwing. The handler does not itself
        // check that a record with this code existed, and it does not pass the cancellation token
        // on.
        await _unitOfWorkContext.GetUnitOfWork().WaitingListRepository.DeleteAsync(request.Code);
        return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("آیتم مورد نظر با موفقیت از لیست انتظار حذف شد") };
    }
}
