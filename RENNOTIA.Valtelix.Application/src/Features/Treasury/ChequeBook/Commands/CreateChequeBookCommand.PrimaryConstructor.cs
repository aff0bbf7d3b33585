/*
 * Defines the command for creating a cheque book with an optional Code, and a handler that inserts
 * the ChequeBook entity, writes an "Ins" log entry and returns the code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Commands;

public class CreateChequeBookCommand : ChequeBookParamDto, IRequest<BaseCommandResponse<long>>
{
	public long? Code { get; set; }
}

internal sealed class CreateChequeBookCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
	: IRequestHandler<CreateChequeBookCommand, BaseCommandResponse<long>>
{
	private readonly ITranslate _translate = translate;
	private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

	public async Task<BaseCommandResponse<long>> Handle(CreateChequeBookCommand request,
		CancellationToken cancellationToken)
	{
		var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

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

		await unitOfWork.ChequeBookRepository.InsertAsync(entity);

		// The log is written after the insert so it can record entity.Code, and it is never
		// written if InsertAsync throws.
		await unitOfWork.ChequeBookRepository.InsertLogAsync(
			_translate.GetValue("ایجاد دسته چک"),
			"Ins",
			entity.Code.ToString());

		return new BaseCommandResponse<long>
		{
			Data = entity.Code,
			Message = _translate.GetValue("عملیات ثبت دسته چک با موفقیت انجام شد")
		};
	}
}
