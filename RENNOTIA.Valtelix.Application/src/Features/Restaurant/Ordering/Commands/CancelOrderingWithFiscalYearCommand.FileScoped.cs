/*
 * Cancels orderings whose invoices may belong to different fiscal years. It groups the serials by
 * year and sends one warehouse-document cancel command per year. If auto-print is on, it fires a
 * store-print user task for each serial in that group before moving to the next year. So
 * cancelling and printing alternate by year rather than all cancels running first.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Ordering;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;
using RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.General;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Ordering.Commands;

public class CancelOrderingWithFiscalYearCommand : IRequest<BaseCommandResponse<bool>>
{
	public IEnumerable<InvoiceSerialDataDto> InvoiceSerials { get; set; }
	public bool IsAutoPrint { get; set; }
}

internal sealed class CancelOrderingWithFiscalYearCommandHandler : IRequestHandler<CancelOrderingWithFiscalYearCommand, BaseCommandResponse<bool>>
{
	private readonly IUnitOfWorkContext _unitOfWorkContext;
	private readonly IMediator _mediator;
	private readonly ITranslate _translate;
	private readonly ITokenHelper _tokenHelper;

	public CancelOrderingWithFiscalYearCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITranslate translate, ITokenHelper tokenHelper)
	{
		_unitOfWorkContext = unitOfWorkContext;
		_mediator = mediator;
		_translate = translate;
		_tokenHelper = tokenHelper;
	}

	public async Task<BaseCommandResponse<bool>> Handle(CancelOrderingWithFiscalYearCommand request, CancellationToken cancellationToken)
	{
		// For example, serials 10 and 11 in year A and serial 12 in year B give two cancel
		// commands: one with [10, 11] and one with [12].
		var invoiceSerailInGroups = request.InvoiceSerials.GroupBy(x => x.FiscalYear);
		foreach (var invoiceSerials in invoiceSerailInGroups)
		{
			// This is a deferred projection. It is enumerated once by the cancel command and again
			// by the print loop, both over the same group.
			var serials = invoiceSerials.Select(x => x.InvoiceSerial);
			await _mediator.Send(new CancelWareHouseDocumentCommand { Serials = serials, FiscalYear = invoiceSerials.Key }, cancellationToken);
			// An exception from a cancel or print call stops the loop. Groups already processed
			// stay cancelled.
			if (request.IsAutoPrint)
				foreach (var invoiceSerial in serials)
					await ExecuteValtelixRobotAsync(invoiceSerial, invoiceSerials.Key);

		}
		return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("ابطال سفارشات انجام شد") };
	}

	/// <summary>
	/// Builds the same single-entry print model as CancelOrderingCommand, using the year of the
	/// serial's group instead of the login year. It sends it as a BaseFactorCmd user-task event for
	/// the current user.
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

		// IsStoreAutoPrint is always true. The stores list is sent as one comma-separated string.
		var model = new Dictionary<string, object>
		{
			{"IsStoreAutoPrint", true},
			{"Stores", stores.Join(",")},
			{"SaleModelCode", saleModelCode },
			{"HallCode", hallCode},
			{ "FiscalYear", fiscalYear},
			{ "Serial", invoiceSerial},
		};
		var multipleModel = new List<Dictionary<string, object>> { model };

		await _mediator.Send(new ExecuteOnEventUserTaskCommand
		{
			TriggerType = UserTaskTriggerType.BaseFactorCmd,
			EventUserCode = issuerUserCode,
			RobotModel = multipleModel,
		});
	}
}
