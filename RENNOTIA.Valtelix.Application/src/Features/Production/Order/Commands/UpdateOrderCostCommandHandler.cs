/*
 * Replaces one cost line of a production order with the request's values, logs the change with the
 * cost code appended, and returns a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.OrderAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

internal sealed class UpdateOrderCostCommandHandler : IRequestHandler<UpdateOrderCostCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public UpdateOrderCostCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateOrderCostCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        #region OrderCost

        // Code identifies the existing cost line and OrderSerial its order; cost type, amount and
        // summary are taken as sent.
        var orderCost = new OrderCost(request.OrderSerial, request.CostTypeCode, request.Amount, request.Summary, request.Code);

        #endregion

        await unitOfWork.OrderRepository.UpdateCostAsync(orderCost);
        // The log text is the translated label, a colon and the cost code, so Code 12 gives the
        // label followed by ":12". The entry is keyed by the order serial and is written only
        // after UpdateCostAsync completes.
        await unitOfWork.OrderRepository.InsertLogAsync(_translate.GetValue("ویرایش هزینه کارت تولید") + ":" + request.Code, "Edit", request.OrderSerial.ToString());

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("ویرایش هزینه کارت تولید با موفقیت انجام شد")
        };
    }
}
