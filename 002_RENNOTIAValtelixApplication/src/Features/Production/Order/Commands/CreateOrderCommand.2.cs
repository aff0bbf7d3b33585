using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production.OrderAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

/// <summary>
/// Input for creating a production order. Qty must be set even though it is nullable, because the
/// handler reads Qty.Value.
/// </summary>
public class CreateOrderCommand : IRequest<BaseCommandResponse<long>>
{
    public int? OrderNumber { get; set; }

    public long? FormulaSerial { get; set; }

    public string Name { get; set; } = default!;

    public decimal? Qty { get; set; }

    public string? TrackingCode { get; set; }

    public DateTime? TrackingDate { get; set; }

    public string? Summary { get; set; }

    public DateTime RegDate { get; set; }
}

internal sealed class CreateOrderCommandHandler : IRequestHandler<CreateOrderCommand, BaseCommandResponse<long>>
{
    private IUnitOfWorkContext _unitOfWorkContext; private ITranslate _translate;
    public CreateOrderCommandHandler(IUnitOfWorkContext unitOfWorkContext,ITranslate translate) {
        this._unitOfWorkContext = unitOfWorkContext;
        this._translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateOrderCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork uof = _unitOfWorkContext.GetUnitOfWork();

        // A missing or zero order number means "assign one", so the repository's next code is
        // used. Any other value is kept as given.
        if (!request.OrderNumber.HasValue || request.OrderNumber == 0)
            request.OrderNumber = await uof.OrderRepository.GetNextCodeAsync();

        // The null serial marks a new order. Serial is read only after InsertAsync has run.
        Domain.Entities.Production.OrderAggregate.Order entity = new(request.OrderNumber.Value, request.Name, request.Qty.Value, request.TrackingCode,
            request.TrackingDate, request.Summary, null, request.RegDate);

        await uof.OrderRepository.InsertAsync(entity);

        // The formula upload and both log entries run only when a formula serial is supplied.
        if (request.FormulaSerial.HasValue)
        {
            await uof.OrderRepository.UploadFormulaAsync(entity.Serial, request.FormulaSerial.Value, false, To.NotSet);
            await uof.OrderRepository.InsertLogAsync(_translate.GetValue("درج فرمول تولید") + "-" + request.FormulaSerial.Value, "Insert", entity.Serial.ToString());
            await uof.OrderRepository.InsertLogAsync(_translate.GetValue("ایجاد کارت تولید") + "-" + entity.Number, "Insert", entity.Serial.ToString());
        }

        return new BaseCommandResponse<long>() { Data = entity.Serial,Message = _translate.GetValue("ایجاد کارت تولید با موفقیت انجام شد") };
    }
}
