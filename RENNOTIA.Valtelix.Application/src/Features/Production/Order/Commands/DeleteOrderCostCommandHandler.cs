/*
 * Removes one cost line from a production order, records the change in the order log, and then
 * reports success with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

internal sealed class DeleteOrderCostCommandHandler : IRequestHandler<DeleteOrderCostCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public DeleteOrderCostCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteOrderCostCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The cost is identified by both the order serial and its Code. The log entry is written
        // only after the delete returns without throwing, and it is keyed by the order serial
        // under the "Edit" action.
        await unitOfWork.OrderRepository.DeleteCostAsync(request.OrderSerial, request.Code);
        await unitOfWork.OrderRepository.InsertLogAsync(_translate.GetValue("حذف هزینه کارت تولید"), "Edit", request.OrderSerial.ToString());

        // Data is true whenever both awaits complete; a failure surfaces as an exception rather
        // than as a false result.
        var response = new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("هزینه کارت تولید با موفقیت حذف شد")
        };

        return response;
    }
}
