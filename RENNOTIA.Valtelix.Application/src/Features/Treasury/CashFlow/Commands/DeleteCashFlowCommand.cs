/*
 * Deletes a cash flow item by its short code through the unit of work's repository and reports
 * success with a translated message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashFlow.Commands;

public class DeleteCashFlowCommand : IRequest<BaseCommandResponse<bool>>
{
    public short Code { get; set; }
}

internal sealed class DeleteCashFlowCommandHandler : IRequestHandler<DeleteCashFlowCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public DeleteCashFlowCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    public async Task<BaseCommandResponse<bool>> Handle(DeleteCashFlowCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // No lookup comes before the delete. The handler returns Data true whenever DeleteAsync
        // finishes without throwing, and any exception from it reaches the caller.
        await unitOfWork.CashFlowRepository.DeleteAsync(request.Code);

        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("بابت دریافت و پرداخت با موفقیت حذف شد") };
    }
}
