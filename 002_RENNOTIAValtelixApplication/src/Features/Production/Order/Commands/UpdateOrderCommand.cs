using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.OrderAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

/// <summary>
/// Serial picks the existing order. Every other field replaces the stored value.
/// </summary>
public class UpdateOrderCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Serial { get; set; }

    public long Number { get; set; }

    public string Name { get; set; } = default!;

    public decimal Qty { get; set; }

    public string? TrackingCode { get; set; }

    public DateTime? TrackingDate { get; set; }

    public string? Summary { get; set; }

    public DateTime RegDate { get; set; }
}

internal sealed class UpdateOrderCommandHandler : IRequestHandler<UpdateOrderCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext; private ITranslate _translate;
    public UpdateOrderCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) { 
        this._unitOfWorkContext = unitOfWorkContext;
        this._translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateOrderCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork uof = _unitOfWorkContext.GetUnitOfWork();

        // Passing request.Serial instead of null makes this an existing order. The constructor
        // order is number, name, qty, tracking code, tracking date, summary, serial, regDate.
        Domain.Entities.Production.OrderAggregate.Order entity = new(request.Number, request.Name, request.Qty, request.TrackingCode, request.TrackingDate,
            request.Summary, request.Serial, request.RegDate
            );

        // The order is updated before the log entry is written.
        await uof.OrderRepository.UpdateAsync(entity);
        await uof.OrderRepository.InsertLogAsync(_translate.GetValue("ویرایش کارت تولید"), "Edit", request.Serial.ToString());

        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("ویرایش کارت تولید با موفقیت انجام شد") };
    }
}
