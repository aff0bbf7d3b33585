/*
 * Cancels a batch of warehouse documents of one fiscal year, given by serial, and removes the
 * treasury and accounting documents they produced. The document headers are read before anything
 * changes, and the linked treasury serials and accounting numbers are taken from them. The handler
 * then unlinks additional and deduction handling documents for each serial and deletes that
 * serial's shop invoice settlement. Next it deletes settlements and cancels the documents in bulk.
 * The linked treasury and accounting documents are deleted last, through mediator commands that
 * name the store warehouse module as the requester.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.WareHouseDocument;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Queries;
using RENNOTIA.Valtelix.Application.Features.Sale.ShopInvoice.Commands;
using RENNOTIA.Valtelix.Application.Features.Treasury.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;
using RENNOTIA.Valtelix.Domain.Enums;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.WareHouseDocument.Commands
{
	public class CancelWareHouseDocumentCommand : IRequest<BaseCommandResponse<bool>>
	{
		/// <summary>
		/// Serials are looped over one by one for the per-document cleanup, passed whole to the
		/// bulk repository calls, and joined into the result message.
		/// </summary>
		public IEnumerable<long>? Serials { get; set; }
		public short FiscalYear { get; set; }
	}

	internal sealed class CancelWareHouseDocumentCommandHandler : IRequestHandler<CancelWareHouseDocumentCommand, BaseCommandResponse<bool>>
	{
		private readonly IUnitOfWorkContext unitOfWorkContext;
		private readonly IMediator mediator;
		private readonly ITranslate translate;


		public CancelWareHouseDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator, ITranslate translate)
		{
			this.unitOfWorkContext = unitOfWorkContext;
			this.mediator = mediator;
			this.translate = translate;
		}

		public async Task<BaseCommandResponse<bool>> Handle(CancelWareHouseDocumentCommand request, CancellationToken cancellationToken)
		{
			var unitOfWork = unitOfWorkContext.GetUnitOfWork();

			// دریافت اطلاعات سند
			var loadedDocuments = await unitOfWork.WareHouseDocumentRepository.GetHeaderLiteAsync(request.Serials, null, null, request.FiscalYear);

			// A document with a treasury serial is handled only by the treasury deletion, and its
			// accounting number is collected on the next line only when no treasury serial exists.
			// For example, a header with treasury serial 9 and accounting number 4 adds 9 here and
			// nothing to accDocumentNumbers. Both lines are deferred LINQ queries over
			// loadedDocuments, run at the Any() checks below.
			var trsDocumentSerials = loadedDocuments.Where(x => x.TrsDocumentSerial != null).Select(x => x.TrsDocumentSerial!.Value);
			var accDocumentNumbers = loadedDocuments.Where(x => x.TrsDocumentSerial == null && x.AccDocumentNumber != null).Select(x => x.AccDocumentNumber!.Value);

			foreach (var item in request.Serials)
			{
				// اسناد هزینه انبار
				var docs = await unitOfWork.WareHouseHandlingRepository.GetCodeByAdditionalDocumentAsync(item, request.FiscalYear);
				// A handling code is used only when the lookup returns more than zero; zero or
				// below skips the unlink. The deduction lookup below follows the same rule.
				if (docs > 0)
					await unitOfWork.WareHouseHandlingRepository.UnLinkAdditionalDocumentAsync(docs, request.FiscalYear);

				// اسناد کسر انبار
				docs = await unitOfWork.WareHouseHandlingRepository.GetCodeByDeductionDocumentAsync(item, request.FiscalYear);
				if (docs > 0)
					await unitOfWork.WareHouseHandlingRepository.UnLinkDeductionDocumentAsync(docs, request.FiscalYear);

				// حذف تاییدیه فروشگاهی
				await mediator.Send(new DeleteShopInvoiceSettlementCommand { FiscalYear = request.FiscalYear, InvoiceSerial = item }, cancellationToken);
			}

			// حذف تسویه ها
			await unitOfWork.WareHouseDocumentRepository.DeleteSettlementAsync(request.Serials, request.FiscalYear);

			// بطال کردن سند
			await unitOfWork.WareHouseDocumentRepository.CancelAsync(request.Serials, request.FiscalYear);

			// حذف اسناد وابسته

			// حذف سند خزانه داری
			if (trsDocumentSerials.Any())
				await mediator.Send(new DeleteTrsDocumentCommand { RequesterSystem = SystemModule.StoreWareHouse, Serials = trsDocumentSerials, FiscalYear = request.FiscalYear });

			// حذف سند حسابداری
			if (accDocumentNumbers.Any())
				await mediator.Send(new DeleteDocumentCommand { DeleteAttachment = true, Numbers = accDocumentNumbers, RequesterSystem = SystemModule.StoreWareHouse, FiscalYear = request.FiscalYear });

			// The message joins the requested serials with commas, so serials 5 and 7 are shown as
			// "5,7".
			return new BaseCommandResponse<bool>
			{
				Data = true,
				Message = string.Format(translate.GetValue("اسناد به سریال های {0} باطل شدند"), request.Serials.Join(","))
			};
		}
	}
}
