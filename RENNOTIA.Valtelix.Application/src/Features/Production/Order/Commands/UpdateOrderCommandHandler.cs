/*
 * Rewrites a production order's header fields from the request, then logs the edit and returns a
 * translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Production.Order.Commands;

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

        // The entity is built fresh from the request, Serial and RegDate included, so the update
        // uses whatever values the caller sent. The arguments are positional and must follow the
        // order of the Order constructor's parameters.
        var order = new RENNOTIA.Valtelix.Domain.Entities.Production.OrderAggregate.Order(request.Number, request.Name, request.Qty, request.TrackingCode, request.TrackingDate, request.Summary, request.Serial, request.RegDate);

        #endregion

        await unitOfWork.OrderRepository.UpdateAsync(order);
        // Written only after UpdateAsync completes without an exception; the order serial is the
        // log key under the "Edit" action.
        await unitOfWork.OrderRepository.InsertLogAsync(_translate.GetValue("ویرایش کارت تولید"), "Edit", request.Serial.ToString());

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("ویرایش کارت تولید با موفقیت انجام شد")
        };
    }
}
