/*
 * Creates a production order with no source documents. It first sends a request-creation command
 * built from the same input and stores the returned identifier on the order, then inserts the
 * order, writes an "Ins" log entry keyed by the order serial, and returns the order number.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Production.Request.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Domain.Entities.Production.OrderAggregate;
using MediatR;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

internal sealed partial class CreateOrderCommandHandler : IRequestHandler<CreateOrderCommand, BaseCommandResponse<long>>
{
    private readonly MediatR.IMediator _mediator;

    public CreateOrderCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate, MediatR.IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _translate = translate;
        _mediator = mediator;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateOrderCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort(-1);

        // Qty!.Value throws if no quantity was supplied; RequiredDate is filled from TrackingDate.
        var requestId = (await _mediator.Send(new Request.Commands.CreateRequestCommand()
        {
            UnitCode = request.UnitCode,
            CorrespondentCode = request.CorrespondentCode,
            ProductCode = request.ProductCode,
            ProductPropertyCode = request.ProductPropertyCode,
            RegDate = request.RegDate,
            Qty = request.Qty!.Value,
            Summary = request.Summary,
            TrackingCode = request.TrackingCode,
            TrackingDate = request.TrackingDate,
            RequiredDate = request.TrackingDate
        },cancellationToken)).Data;

        // A missing number becomes 0, the order date is the current local time, and requestId ties
        // the order to the request just created.
        var entity = new Domain.Entities.Production.OrderAggregate.Order
            (request.Number ?? 0, request.Name, request.ProductCode, request.ProductPropertyCode, request.Qty!.Value,
             request.UnitCode, request.Summary, request.TrackingCode, request.TrackingDate,
             DateTime.Now, fiscalYear, null, requestId, request.StoreCode, null);

        await unitOfWork.OrderRepository.InsertAsync(entity);

        // The log records the translated action text, the "Ins" operation and the order serial as
        // text.
        await unitOfWork.OrderRepository.InsertLogAsync(_translate.GetValue("ایجاد کارت تولید بدون مبنا"), "Ins", entity.Serial.ToString());

        // Returns the order's Number, not its Serial.
        return new BaseCommandResponse<long>()
        {
            Data = entity.Number,
            Message = _translate.GetValue("کارت تولید با موفقیت ایجاد شد")
        };
    }
}
