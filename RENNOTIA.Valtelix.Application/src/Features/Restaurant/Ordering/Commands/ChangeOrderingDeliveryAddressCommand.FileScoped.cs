/*
 * Changes where an ordering is delivered. The coordinates are stored on the ordering record and
 * the address text on its invoice. The ordering is loaded first only to find that invoice's serial
 * and fiscal year.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

public class ChangeOrderingDeliveryAddressCommand : IRequest<BaseCommandResponse<bool>>
{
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

		// The invoice serial and fiscal year needed for the address update come from this record.
		var ordering = await unitOfWork.OrderingRepository.GetAsync(request.OrderingCode, 0);

		// Lat and Lng are passed through as given, so nulls reach the repository unchanged.
		await unitOfWork.OrderingRepository.UpdateLocationAsync(request.OrderingCode, request.Lat, request.Lng);
		// The location and address writes are two separate repository calls issued in this order.
		await unitOfWork.BaseFactorRepository.UpdateProductDeliveryAddressAsync(ordering.InvoiceSerial, ordering.InvoiceFiscalYear, request.Address);

		return new BaseCommandResponse<bool>
		{
			Data = true,
			Message = _translate.GetValue("تغییر آدرس تحویل سفارش با موفقیت انجام شد")
		};
	}
}
