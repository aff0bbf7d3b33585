/*
 * Adds one cost line to an order. An OrderCost is built from the request's order serial, cost
 * type, amount and summary, inserted, then logged against the order. The new cost's code is
 * returned as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.OrderAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;
internal sealed class CreateOrderCostCommandHandler : IRequestHandler<CreateOrderCostCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateOrderCostCommandHandler(
        IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateOrderCostCommand request,CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var entity = new OrderCost(request.OrderSerial,
            request.CostTypeCode,
            request.Amount,
            request.Summary);
        await unitOfWork.OrderRepository.InsertCostAsync(entity);
        // The log entry is written after the insert because it includes entity.Code. It is
        // recorded as an "Edit" of the owning order, keyed by the order serial, not as a separate
        // cost record.
        await unitOfWork.OrderRepository.InsertLogAsync(_translate.GetValue("ایجاد هزینه کارت تولید")+ ":"+ entity.Code.ToString(), "Edit", request.OrderSerial.ToString());

        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = _translate.GetValue("ایجاد هزینه کارت تولید با موفقیت انجام شد")
        };
    }
}
