/*
 * Removes a restaurant order together with its invoice. The ordering is loaded by code and deleted
 * first, while its invoice serial and fiscal year stay in the loaded object. Those values are then
 * used to delete the invoice's settlement and after that the invoice itself. The returned message
 * joins the invoice deletion message and the order success text with an HTML line break.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Base.BaseFactor.Commands;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

public class DeleteOrderingCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
internal sealed class DeleteOrderingCommandHandler : IRequestHandler<DeleteOrderingCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    private readonly ITranslate _translate;

    public DeleteOrderingCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteOrderingCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var ordering = await unitOfWork.OrderingRepository.GetAsync(request.Code);
        // The local ordering object still holds the invoice serial and fiscal year after the row
        // is deleted, and the next two steps rely on them.
        await unitOfWork.OrderingRepository.DeleteAsync(ordering.Code);

        // The settlement is deleted before the invoice it belongs to.
        await _mediator.Send(new DeleteShopInvoiceSettlementCommand
        {
            FiscalYear = ordering.InvoiceFiscalYear,
            InvoiceSerial = ordering.InvoiceSerial
        }, cancellationToken);

        var deleteInvoiceResult = await _mediator.Send(new DeleteFactorCommand
        {
            Serials = [ordering.InvoiceSerial],
            FiscalYear = ordering.InvoiceFiscalYear
        }, cancellationToken);

        // Data is always true here; the invoice deletion result's message is shown, but its status
        // is not checked.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = deleteInvoiceResult.Message + "</br >" + _translate.GetValue("سفارش با موفقیت حذف شد"),
        };
    }
}
