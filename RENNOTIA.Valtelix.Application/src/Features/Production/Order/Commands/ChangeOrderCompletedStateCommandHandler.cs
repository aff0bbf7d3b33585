/*
 * Sets or clears the completed flag of the order given by Serial, then writes an "Edit" log entry
 * whose translated text depends on the new state, and returns a translated success message. Both
 * repository calls use the single unit of work taken from the context at the start of Handle.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

/// <summary>
/// Serial identifies the order, and IsCompleted is the state to store. True and false each pick a
/// different log text.
/// </summary>
public class ChangeOrderCompletedStateCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Serial { get;set; }
    public bool IsCompleted { get; set; }
}

internal sealed class ChangeOrderCompletedStateCommandHandler : IRequestHandler<ChangeOrderCompletedStateCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public ChangeOrderCompletedStateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(ChangeOrderCompletedStateCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        await unitOfWork.OrderRepository.UpdateCompletedStateAsync(request.Serial, request.IsCompleted);

        // The log is written only after the update's await returns, so an exception from the
        // update propagates before any log row is inserted.
        await unitOfWork.OrderRepository.InsertLogAsync(request.IsCompleted ? _translate.GetValue("اعلام اتمام کارت تولید") : _translate.GetValue("برگشت از اتمام کارت تولید"), "Edit", serial: request.Serial.ToString());

        // Data is true on every path that reaches here; repository failures surface only as
        // exceptions.
        return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("تغییر وضعیت اتمام کارت تولید با موفقیت انجام شد") };
    }
}
