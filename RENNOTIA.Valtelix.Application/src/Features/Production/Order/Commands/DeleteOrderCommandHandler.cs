/*
 * Deletes the order with the request's serial, then writes a "Del" log entry keyed by that serial.
 * It always answers true with a success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;
internal sealed class DeleteOrderCommandHandler : IRequestHandler<DeleteOrderCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public DeleteOrderCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteOrderCommand request,CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // No existence check is made here, so what happens for an unknown serial depends on
        // DeleteAsync; the log is written only if it returns without throwing.
        await unitOfWork.OrderRepository.DeleteAsync(request.Serial);
        await unitOfWork.OrderRepository.InsertLogAsync(_translate.GetValue("حذف کارت تولید"), "Del", request.Serial.ToString());

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("کارت تولید با موفقیت حذف شد")
        };
    }
}
