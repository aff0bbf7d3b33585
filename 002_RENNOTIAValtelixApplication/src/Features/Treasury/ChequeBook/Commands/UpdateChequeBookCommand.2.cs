using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Commands;

/// <summary>
/// Code is required here, unlike on create, because it identifies the book being replaced.
/// </summary>
public class UpdateChequeBookCommand : ChequeBookParamDto, IRequest<BaseCommandResponse<bool>>
{
	public long Code { get; set; }
}

internal sealed class UpdateChequeBookCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
	: IRequestHandler<UpdateChequeBookCommand, BaseCommandResponse<bool>>
{
	private readonly ITranslate _translate = translate;
	private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

	public async Task<BaseCommandResponse<bool>> Handle(UpdateChequeBookCommand request,
		CancellationToken cancellationToken)
	{
		var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

		// A fresh entity is built from the request, so every field overwrites the stored values
		// rather than only the changed ones.
		var entity = new Domain.Entities.Treasury.ChequeBookAggregate.ChequeBook
		(
			request.Name,
			request.BankCode,
			request.PrintForm,
			request.FromNumber,
			request.ToNumber,
			request.Summary,
			request.Code
		);

		await unitOfWork.ChequeBookRepository.UpdateAsync(entity);

		// "Edit" is the action tag for updates, alongside "Ins" and "Del" used by create and
		// delete.
		await unitOfWork.ChequeBookRepository.InsertLogAsync(
			_translate.GetValue("ویرایش دسته چک"),
			"Edit",
			entity.Code.ToString());

		return new BaseCommandResponse<bool>
		{
			Data = true,
			Message = _translate.GetValue("عملیات ویرایش دسته چک با موفقیت انجام شد")
		};
	}
}
