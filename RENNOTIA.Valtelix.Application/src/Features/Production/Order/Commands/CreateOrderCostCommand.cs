/*
 * Creates a cost entry for a production order. The handler builds an OrderCost entity from the
 * command's inherited DTO fields and inserts it through the order repository. It then writes an
 * "Edit" log entry against the order serial and returns the entity's Code with a translated
 * success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.OrderAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

public class CreateOrderCostCommand : OrderCostParamDto, IRequest<BaseCommandResponse<long>>
{
}

internal sealed class CreateOrderCostCommandHandler : IRequestHandler<CreateOrderCostCommand, BaseCommandResponse<long>>
{
    private IUnitOfWorkContext _unitOfWorkContext; private ITranslate _translate;
    public CreateOrderCostCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this._unitOfWorkContext = unitOfWorkContext;
        this._translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateOrderCostCommand request, CancellationToken cancellationToken)
    {
        var uof = _unitOfWorkContext.GetUnitOfWork();

        OrderCost entity = new(request.OrderSerial, request.CostTypeCode, request.Amount, request.Summary, null);

        await uof.OrderRepository.InsertCostAsync(entity);

        // Code is read only after InsertCostAsync has completed. The same value goes into the log
        // text (translated label, a colon, then the code) and is returned as Data.
        await uof.OrderRepository.InsertLogAsync(_translate.GetValue("ایجاد هزینه کارت تولید") + ":"  + entity.Code.ToString(), "Edit", request.OrderSerial.ToString());

        return new BaseCommandResponse<long>() { Data = entity.Code, Message = _translate.GetValue("ایجاد هزینه کارت تولید با موفقیت انجام شد") };
    }
}
