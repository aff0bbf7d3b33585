/*
 * Changes where an ordering is delivered. The coordinates are saved on the ordering itself and the
 * address text on its invoice, which is found through the ordering.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands
{
    public class ChangeOrderingDeliveryAddressCommand : IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Key of the ordering. It also leads to the invoice whose delivery address is changed.
        /// </summary>
        public long OrderingCode { get; set; }
        public string Address { get; set; }
        public float? Lat { get; set; }
        public float? Lng { get; set; }
    }
    internal sealed class ChangeOrderingDeliveryAddressCommandHandler : IRequestHandler<ChangeOrderingDeliveryAddressCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public ChangeOrderingDeliveryAddressCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(ChangeOrderingDeliveryAddressCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // The ordering is read before any update, because its InvoiceSerial and
            // InvoiceFiscalYear identify the invoice that holds the address.
            var ordering = await unitOfWork.OrderingRepository.GetAsync(request.OrderingCode, 0);

            // Lat and Lng are passed as given, nulls included.
            await unitOfWork.OrderingRepository.UpdateLocationAsync(request.OrderingCode, request.Lat, request.Lng);
            // The address text is stored on the invoice, not on the ordering.
            await unitOfWork.BaseFactorRepository.UpdateProductDeliveryAddressAsync(ordering.InvoiceSerial, ordering.InvoiceFiscalYear, request.Address);
            return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("تغییر آدرس تحویل سفارش با موفقیت انجام شد") };
        }
    }
}
