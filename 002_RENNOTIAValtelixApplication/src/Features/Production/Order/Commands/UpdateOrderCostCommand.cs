using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Order;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.OrderAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

/// <summary>
/// Adds Code to the shared cost fields so that one existing cost row is addressed.
/// </summary>
public class UpdateOrderCostCommand : OrderCostParamDto, IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class UpdateOrderCostCommandHandler : IRequestHandler<UpdateOrderCostCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext; private ITranslate _translate;
    public UpdateOrderCostCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this._unitOfWorkContext = unitOfWorkContext;
        this._translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateOrderCostCommand request, CancellationToken cancellationToken)
    {
        var uof = _unitOfWorkContext.GetUnitOfWork();

        // The same constructor as create, but with request.Code in place of null, so it targets an
        // existing cost.
        OrderCost entity = new(request.OrderSerial, request.CostTypeCode, request.Amount, request.Summary, request.Code);

        await uof.OrderRepository.UpdateCostAsync(entity);

        // The cost code goes into the log text, while the order serial is the log key.
        await uof.OrderRepository.InsertLogAsync(_translate.GetValue("ویرایش هزینه کارت تولید") + ":" + request.Code.ToString(), "Edit", request.OrderSerial.ToString());


        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("ویرایش هزینه کارت تولید با موفقیت انجام شد") };
    }
}
