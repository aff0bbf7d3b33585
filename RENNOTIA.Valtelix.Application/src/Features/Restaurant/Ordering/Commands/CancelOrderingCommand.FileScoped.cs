/*
 * Cancels the warehouse documents of the given invoice serials, always in the logged-in user's
 * current fiscal year. When auto-print is requested, it then fires one store-print user task per
 * serial. The tasks run one after another, and only after the cancellation command has completed.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Commands;
using RENNOTIA.Valtelix.Application.Responses;

using RENNOTIA.Valtelix.Domain.Enums.General;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

public class CancelOrderingCommand : IRequest<BaseCommandResponse<bool>>
{
	public IEnumerable<long> InvoiceSerials { get; set; }
	public bool IsAutoPrint { get; set; }
}

internal sealed class CancelOrderingCommandHandler : IRequestHandler<CancelOrderingCommand, BaseCommandResponse<bool>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;
	private readonly IMediator _mediator;
	private readonly ITranslate _translate;
	private readonly ITokenHelper _tokenHelper;

	public CancelOrderingCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITranslate translate, ITokenHelper tokenHelper)
	{
		_unitOfWorkContext = unitOfWorkContext;
		_mediator = mediator;
		_translate = translate;
		_tokenHelper = tokenHelper;
	}

	public async Task<BaseCommandResponse<bool>> Handle(CancelOrderingCommand request, CancellationToken cancellationToken)
	{
		// The fiscal year is not part of the request. Serials from another year are handled by
		// CancelOrderingWithFiscalYearCommand.
		var fiscalYear = _tokenHelper.LoginInfo.CurrentYear.ToShort();
		await _mediator.Send(new CancelWareHouseDocumentCommand { Serials = request.InvoiceSerials, FiscalYear = fiscalYear }, cancellationToken);
		// Print tasks are sent sequentially, one awaited call per serial. If one fails, no task is
		// sent for the serials after it.
		if (request.IsAutoPrint)
			foreach (var invoiceSerial in request.InvoiceSerials)
				await ExecuteValtelixRobotAsync(invoiceSerial, fiscalYear);

		return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("ابطال سفارشات انجام شد") };
	}

	/// <summary>
	/// Collects the invoice's stores, sale model code and hall code. It packs them with the serial
	/// and year into a single-entry model list and raises a BaseFactorCmd user-task event on behalf
	/// of the current user. The dictionary keys are strings that the task side reads by name.
	/// </summary>
	private async Task ExecuteValtelixRobotAsync(long invoiceSerial, short fiscalYear)
	{
		var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
		var issuerUserCode = _tokenHelper.LoginInfo.UserCode;

		//get stores from invoice
		var stores = await unitOfWork.BaseFactorRepository.GetStoresAsync(invoiceSerial, fiscalYear);

		//get saleModel from invoice
		var saleModelCode = await unitOfWork.BaseFactorRepository.GetSaleModelCodeAsync(invoiceSerial, fiscalYear);
		var hallCode = await unitOfWork.OrderingRepository.GetHallCodeByInvoiceSerialAsync(invoiceSerial, fiscalYear);

		// IsStoreAutoPrint is always true here. Stores are sent as one comma-separated string, so
		// store codes 2 and 7 become "2,7".
		var model = new Dictionary<string, object>
		{
			{"IsStoreAutoPrint", true},
			{"Stores", stores.Join(",")},
			{"SaleModelCode", saleModelCode },
			{"HallCode", hallCode},
			{ "FiscalYear", fiscalYear},
			{ "Serial", invoiceSerial},
		};
		// RobotModel takes a list of models, so the single model is wrapped in a one-element list.
		var multipleModel = new List<Dictionary<string, object>> { model };

		await _mediator.Send(new ExecuteOnEventUserTaskCommand
		{
			TriggerType = UserTaskTriggerType.BaseFactorCmd,
			EventUserCode = issuerUserCode,
			RobotModel = multipleModel,
		});
	}
}
