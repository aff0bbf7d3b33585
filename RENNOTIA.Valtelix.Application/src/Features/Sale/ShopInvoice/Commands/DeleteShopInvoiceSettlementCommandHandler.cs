/*
 * Deletes a shop invoice's settlements through ShopSettlementRepository and reports success with a
 * translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands
{
    internal sealed class DeleteShopInvoiceSettlementCommandHandler : IRequestHandler<DeleteShopInvoiceSettlementCommand
        , BaseCommandResponse<bool>>
    {
        #region Injection
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        public DeleteShopInvoiceSettlementCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }
        #endregion
        public async Task<BaseCommandResponse<bool>> Handle(DeleteShopInvoiceSettlementCommand request
            , CancellationToken cancellationToken)
        {
            // Both serial and fiscal year are passed, so the serial is matched within that fiscal
            // year. Any exception from the repository propagates to the caller.
            await _unitOfWorkContext.GetUnitOfWork().ShopSettlementRepository.DeleteAsync(request.InvoiceSerial, request.FiscalYear);
            // Data is true whenever this line is reached; failures surface only as exceptions,
            // never as false.
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("حذف تسویه با موفقیت انجام شد")
            };
        }
    }
}
