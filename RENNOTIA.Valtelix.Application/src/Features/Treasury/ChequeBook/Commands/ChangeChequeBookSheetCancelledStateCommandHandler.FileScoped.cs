/*
 * Handles ChangeChequeBookSheetCancelledStateCommand, which cancels one cheque sheet or undoes
 * that cancellation: it loads the cheque book for its name, builds a CancelledChequeBookSheet
 * record, and inserts or deletes it depending on IsCancelled.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.ChequeBookAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Commands;

internal sealed class ChangeChequeBookSheetCancelledStateCommandHandler(
	IUnitOfWorkContext unitOfWorkContext,
	ITokenHelper tokenHelper,
	ITranslate translate)
	: IRequestHandler<ChangeChequeBookSheetCancelledStateCommand, BaseCommandResponse<bool>>
{
	private readonly ITokenHelper _tokenHelper = tokenHelper;
	private readonly ITranslate _translate = translate;
	private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

	public async Task<BaseCommandResponse<bool>> Handle
	(ChangeChequeBookSheetCancelledStateCommand request, CancellationToken cancellationToken)
	{
		var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

		// The cheque book is read first because its Name is copied into the sheet record.
		var chequeBookDto = await unitOfWork.ChequeBookRepository.GetAsync(request.ChequeBookCode);

		var cancelledChequeBookSheet = new CancelledChequeBookSheet
		(
			request.ChequeBookCode,
			request.ChequeNumber,
			DateTime.Now,
			_tokenHelper.LoginInfo.UserCode,
			chequeBookDto.Name
		);

		if (request.IsCancelled)
		{
			await unitOfWork.ChequeBookRepository.InsertCancelledChequeBookSheetAsync(cancelledChequeBookSheet);

			return new BaseCommandResponse<bool>
			{
				Data = true,
				Message = _translate.GetValue("ابطال برگه چک با موفقیت انجام شد")
			};
		}

		// The undo path passes the same freshly built record, so its time stamp and user are those
		// of this request.
		await unitOfWork.ChequeBookRepository.DeleteCancelledChequeBookSheetAsync(cancelledChequeBookSheet);

		return new BaseCommandResponse<bool>
		{
			Data = true,
			Message = _translate.GetValue("برگشت از ابطال برگه چک با موفقیت انجام شد")
		};
	}
}
