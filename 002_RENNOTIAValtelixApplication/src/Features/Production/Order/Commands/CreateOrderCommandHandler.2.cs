using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Production.Request.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;
/// <summary>
/// Creates a request and then a card linked to that request, and logs the card as created without a
/// source.
/// </summary>
internal sealed class CreateOrderCommandHandler : IRequestHandler<CreateOrderCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;
    private readonly IMediator _mediator;

    public CreateOrderCommandHandler(
        IUnitOfWorkContext unitOfWorkContext,
        ITokenHelper tokenHelper,
        ITranslate translate,
        IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _translate = translate;
        _mediator = mediator;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateOrderCommand request,CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();

        // The request must exist first, because its returned id is stored on the card.
        var requestData = await _mediator.Send(new CreateRequestCommand
        {
            UnitCode = request.UnitCode,
            CorrespondentCode = request.CorrespondentCode,
            ProductCode = request.ProductCode,
            ProductPropertyCode = request.ProductPropertyCode,
            RegDate = request.RegDate,
            Qty = request.Qty,
            Summary = request.Summary,
            TrackingCode = request.TrackingCode,
            TrackingDate = request.TrackingDate,
            RequiredDate = request.TrackingDate
        }, cancellationToken);

        // A null Number becomes 0. The response returns entity.Number, which may hold a value
        // assigned during insert.
        var entity = new Domain.Entities.Production.OrderAggregate.Order(request.Number.GetValueOrDefault(),
            request.Name,
            request.ProductCode,
            request.ProductPropertyCode,
            request.Qty,
            request.UnitCode,
            request.Summary,
            request.TrackingCode,
            request.TrackingDate,
            DateTime.Now,
           fiscalYear,
           null,
           requestData.Data,
           request.StoreCode);
        await unitOfWork.OrderRepository.InsertAsync(entity);
        await unitOfWork.OrderRepository.InsertLogAsync(_translate.GetValue("ایجاد کارت تولید بدون مبنا"), "Ins", entity.Serial.ToString());

        return new BaseCommandResponse<long>
        {
            Data = entity.Number,
            Message = _translate.GetValue("کارت تولید با موفقیت ایجاد شد")
        };
    }
}
