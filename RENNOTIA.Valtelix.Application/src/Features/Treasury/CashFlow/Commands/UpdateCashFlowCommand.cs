/*
 * Updates a cash flow item. The handler rebuilds a domain CashFlow entity from the request fields
 * and the given code, passes it to the repository's UpdateAsync, and returns a translated success
 * message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashFlow;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashFlow.Commands;

public class UpdateCashFlowCommand : CashFlowParamDto, IRequest<BaseCommandResponse<bool>>
{
    public short Code { get; set; }
}

internal sealed class UpdateCashFlowCommandHandler : IRequestHandler<UpdateCashFlowCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateCashFlowCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    public async Task<BaseCommandResponse<bool>> Handle(UpdateCashFlowCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The code argument tells the repository which existing item this entity replaces, while
        // the other arguments carry the new values.
        var entity = new Domain.Entities.Treasury.CashFlow(
            name: request.Name,
            subsidiaryAccountCode: request.SubsidiaryAccountCode,
            isActive: request.IsActive,
            code: request.Code);

        await unitOfWork.CashFlowRepository.UpdateAsync(entity);

        // Data is true whenever UpdateAsync completes without throwing.
        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("بابت دریافت و پرداخت با موفقیت ویرایش شد") };
    }
}
