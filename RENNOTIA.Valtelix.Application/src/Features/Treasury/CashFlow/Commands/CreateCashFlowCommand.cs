/*
 * Creates a cash flow item through MediatR. The command carries the shared parameter fields plus a
 * type. The handler builds a domain CashFlow entity, inserts it through the unit of work's
 * repository, and returns its code with a translated success message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CashFlow;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashFlow.Commands;

public class CreateCashFlowCommand : CashFlowParamDto, IRequest<BaseCommandResponse<short>>
{
    public CostIncomeCommandType Type { get; set; }
}

internal sealed class CreateCashFlowCommandHandler : IRequestHandler<CreateCashFlowCommand, BaseCommandResponse<short>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateCashFlowCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    public async Task<BaseCommandResponse<short>> Handle(CreateCashFlowCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The entity receives the command type as its byte value, not as the enum.
        var entity = new Domain.Entities.Treasury.CashFlow(
            name: request.Name,
            subsidiaryAccountCode: request.SubsidiaryAccountCode,
            isActive: request.IsActive,
            type: (byte)request.Type);

        await unitOfWork.CashFlowRepository.InsertAsync(entity);

        // entity.Code is read after InsertAsync has completed, so the returned code is whatever
        // the entity holds once the insert has run.
        return new BaseCommandResponse<short>() { Data = entity.Code, Message = _translate.GetValue("بابت دریافت و پرداخت با موفقیت ایجاد شد") };
    }
}
