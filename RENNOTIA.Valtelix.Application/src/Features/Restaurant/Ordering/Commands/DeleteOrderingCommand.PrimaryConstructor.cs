/*
 * Deletes an ordering together with its invoice data. The Ordering row is loaded first so that its
 * invoice serial and fiscal year are still at hand after the row itself is deleted. Those two
 * values are then used to send the settlement deletion and then the factor deletion through the
 * mediator.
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

internal sealed class DeleteOrderingCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    IMediator mediator,
    ITranslate translate) : IRequestHandler<DeleteOrderingCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly IMediator _mediator = mediator;
    private readonly ITranslate _translate = translate;

    public async Task<BaseCommandResponse<bool>> Handle(
        DeleteOrderingCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var ordering = await unitOfWork.OrderingRepository.GetAsync(request.Code, 0);

        // Only the row is removed here. The local ordering object still holds InvoiceSerial and
        // InvoiceFiscalYear for the two commands that follow.
        await unitOfWork.OrderingRepository.DeleteAsync(ordering.Code);

        await _mediator.Send(new DeleteShopInvoiceSettlementCommand { FiscalYear = ordering.InvoiceFiscalYear, InvoiceSerial = ordering.InvoiceSerial }, cancellationToken);

        // A single-element serial array deletes just this ordering's invoice.
        var deleteFactorResponse = await _mediator.Send(new DeleteFactorCommand { Serials = [ordering.InvoiceSerial], FiscalYear = ordering.InvoiceFiscalYear }, cancellationToken);
        // Joins the factor deletion's own message and the ordering success message with an HTML
        // line break.
        var message = deleteFactorResponse.Message + "</br >" + _translate.GetValue("سفارش با موفقیت حذف شد");

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = message
        };
    }
}
