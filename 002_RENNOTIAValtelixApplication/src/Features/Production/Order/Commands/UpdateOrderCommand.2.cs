using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

public class UpdateOrderCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Serial { get; set; }
    public long Number { get; set; }
    public string Name { get; set; }
    public decimal Qty { get; set; }
    public string TrackingCode { get; set; }
    public DateTime? TrackingDate { get; set; }
    public string Summary { get; set; }
    public DateTime RegDate { get; set; }
}

/// <summary>
/// Replaces an order's editable fields by building a new Order entity from the request and passing
/// it to the repository update.
/// </summary>
internal sealed class UpdateOrderCommandHandler : IRequestHandler<UpdateOrderCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public UpdateOrderCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateOrderCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        #region Order

        // Serial identifies the row to update. Every other field, including nullable TrackingDate
        // and RegDate, is taken as sent, so callers must send full values and not just changed
        // ones.
        var order = new RENNOTIA.Valtelix.Domain.Entities.Production.OrderAggregate.Order(request.Number, request.Name, request.Qty, request.TrackingCode, request.TrackingDate, request.Summary, request.Serial, request.RegDate);

        #endregion

        await unitOfWork.OrderRepository.UpdateAsync(order);
        await unitOfWork.OrderRepository.InsertLogAsync(_translate.GetValue("ویرایش کارت تولید"), "Edit", request.Serial.ToString());

        var response = new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("ویرایش کارت تولید با موفقیت انجام شد")
        };

        return response;
    }
}
