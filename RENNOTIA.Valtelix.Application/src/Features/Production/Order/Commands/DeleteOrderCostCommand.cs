/*
 * Removes one cost line from a production order, identified by order serial and cost code. It then
 * logs an "Edit" entry on the order and returns Data true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

public class DeleteOrderCostCommand : IRequest<BaseCommandResponse<bool>>
{
    public long OrderSerial { get; set; }

    public long Code { get; set; }
}

internal sealed class DeleteOrderCostCommandHandler : IRequestHandler<DeleteOrderCostCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext; private ITranslate _translate;
    public DeleteOrderCostCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this._unitOfWorkContext = unitOfWorkContext;
        this._translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteOrderCostCommand request, CancellationToken cancellationToken)
    {
        var uof = _unitOfWorkContext.GetUnitOfWork();

        await uof.OrderRepository.DeleteCostAsync(request.OrderSerial, request.Code);

        // The log is keyed by the order serial, and its text does not include the cost code,
        // whereas the create handler appends the code after a colon.
        await uof.OrderRepository.InsertLogAsync(_translate.GetValue("حذف هزینه کارت تولید"), "Edit", request.OrderSerial.ToString());

        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("هزینه کارت تولید با موفقیت حذف شد") };
    }
}
