/*
 * Defines the command that deletes a cash-flow entry by its short code, and a handler that calls
 * the repository's DeleteAsync and reports success.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CashFlow.Commands;

public class DeleteCashFlowCommand : IRequest<BaseCommandResponse<bool>>
{
	public short Code { get; set; }
}

internal sealed class DeleteCashFlowCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
	: IRequestHandler<DeleteCashFlowCommand, BaseCommandResponse<bool>>
{
	private readonly ITranslate _translate = translate;
	private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

	public async Task<BaseCommandResponse<bool>> Handle(DeleteCashFlowCommand request,
		CancellationToken cancellationToken)
	{
		var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

		await unitOfWork.CashFlowRepository.DeleteAsync(request.Code);

		return new BaseCommandResponse<bool>
		{
			Data = true,
			Message = _translate.GetValue("بابت دریافت و پرداخت با موفقیت حذف شد")
		};
	}
}
