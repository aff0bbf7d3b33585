/*
 * Defines the command that deletes a cheque book by its long code and a handler that deletes it,
 * logs the deletion and reports success.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Commands;

public class DeleteChequeBookCommand : IRequest<BaseCommandResponse<bool>>
{
	public long Code { get; set; }
}

internal sealed class DeleteChequeBookCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
	: IRequestHandler<DeleteChequeBookCommand, BaseCommandResponse<bool>>
{
	private readonly ITranslate _translate = translate;
	private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

	public async Task<BaseCommandResponse<bool>> Handle(DeleteChequeBookCommand request,
		CancellationToken cancellationToken)
	{
		var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

		await unitOfWork.ChequeBookRepository.DeleteAsync(request.Code);

		// The "Del" log entry comes after DeleteAsync, so it is written only if the delete did not
		// throw, and it records the requested code.
		await unitOfWork.ChequeBookRepository.InsertLogAsync
		(
			_translate.GetValue("حذف دسته چک"),
			"Del",
			request.Code.ToString()
		);

		return new BaseCommandResponse<bool>
		{
			Data = true,
			Message = _translate.GetValue("عملیات حذف دسته چک با موفقیت انجام شد")
		};
	}
}
