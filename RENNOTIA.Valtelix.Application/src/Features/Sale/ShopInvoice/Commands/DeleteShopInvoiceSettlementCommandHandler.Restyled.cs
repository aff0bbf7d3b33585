/*
 * Deletes the stored shop settlement rows for one invoice, keyed by serial and fiscal year,
 * through the current unit of work, then reports success with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands;

internal sealed class DeleteShopInvoiceSettlementCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<DeleteShopInvoiceSettlementCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(DeleteShopInvoiceSettlementCommand request, CancellationToken cancellationToken)
    {
        // FiscalYear is passed through as given, with no fallback for 0, and Data is true on every
        // return, so failures surface only as exceptions.
        await unitOfWorkContext.GetUnitOfWork().ShopSettlementRepository.DeleteAsync(request.InvoiceSerial, request.FiscalYear);

        return new BaseCommandResponse<bool> { Data = true, Message = translate.GetValue("حذف تسویه با موفقیت انجام شد") };
    }
}
